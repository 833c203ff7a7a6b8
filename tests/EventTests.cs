/*
 * Checks the broadcast event registry and two components built on static registries.
 * OverlapToBroadcastEvent turns collision and trigger messages into broadcasts, and
 * TrackedGameObject maps a uuid to its object. Each broadcast test adds a handler to the shared
 * static handler list, and that handler records event names in heard, so heard shows which
 * broadcasts were delivered and in what order.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EventTests : SceneTest {
	readonly BroadcastEvent ping = new BroadcastEvent { name = "Ping" };
	readonly List<string> heard = new List<string>();

	[Fact]
	public void BroadcastReachesEveryHandlerUntilRemoved() {
		BroadcastEvent.BroadcastHandler first = e => this.heard.Add("first " + e.name);
		BroadcastEvent.AddHandler(first);
		BroadcastEvent.AddHandler(e => this.heard.Add("second " + e.name));
		BroadcastEvent.broadcast(this.ping);
		BroadcastEvent.RemoveHandler(first);
		BroadcastEvent.broadcast(this.ping);
		// The first broadcast reaches both handlers in the order they were added. After the first
		// is removed, only the second is left, so heard ends with three entries.
		Assert.Equal(new[] { "first Ping", "second Ping", "second Ping" }, this.heard);
	}

	[Fact]
	public void OverlapBroadcastsOnTriggersAndCollisionsIn3DAnd2D() {
		BroadcastEvent.AddHandler(e => this.heard.Add(e.name));
		OverlapToBroadcastEvent zone = new GameObject("Zone").AddComponent<OverlapToBroadcastEvent>();
		zone.eventToBroadcast = this.ping;
		var ball = new GameObject("Ball");
		zone.gameObject.SendMessage("OnTriggerEnter", ball.AddComponent<Collider>());
		zone.gameObject.SendMessage("OnTriggerEnter2D", ball.AddComponent<Collider2D>());
		zone.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = ball });
		zone.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = ball });
		// One frame passes before the check. Each of the four message kinds, 3D and 2D, yields one
		// Ping.
		Steps(1);
		Assert.Equal(new[] { "Ping", "Ping", "Ping", "Ping" }, this.heard);
		// destroySelf is left at its default here, and the zone object survives.
		Assert.True(zone.gameObject);
	}

	[Fact]
	public void OverlapIgnoresLayersOutsideTheMaskAndMayDestroyItself() {
		BroadcastEvent.AddHandler(e => this.heard.Add(e.name));
		OverlapToBroadcastEvent zone = new GameObject("Zone").AddComponent<OverlapToBroadcastEvent>();
		zone.eventToBroadcast = this.ping;
		// Only layer 2 is in the mask.
		zone.layerMask = 1 << 2;
		zone.destroySelf = true;
		zone.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject("Ball") });
		Steps(1);
		// The first ball sits on the default layer 0, so it is ignored and nothing is broadcast.
		Assert.Empty(this.heard);
		// The zone stays alive because nothing matched, even though destroySelf is set.
		Assert.True(zone.gameObject);
		zone.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject("Ball") { layer = 2 } });
		Steps(1);
		Assert.Single(this.heard);
		// The layer 2 ball matches, which gives one broadcast, and destroySelf then removes the
		// zone.
		Assert.False(zone.gameObject);
	}

	[Fact]
	public void TrackedObjectIsRegisteredByUuidWhileEnabled() {
		// Load sets the uuid while the object is inactive, so the component already has it when it
		// first wakes.
		TrackedGameObject tracked = Load<TrackedGameObject>(t => t.uuid = "npc_joey_110868");
		Assert.Same(tracked.gameObject, TrackedGameObject.trackedObjects["npc_joey_110868"]);
		tracked.gameObject.SetActive(false);
		// Deactivating the object removes its entry, and reactivating it adds the entry again.
		Assert.Empty(TrackedGameObject.trackedObjects);
		tracked.gameObject.SetActive(true);
		Assert.Same(tracked.gameObject, TrackedGameObject.trackedObjects["npc_joey_110868"]);
	}

	[Fact]
	public void DuplicateTrackedUuidLeavesTheFirstRegistered() {
		TrackedGameObject first = Load<TrackedGameObject>(t => t.uuid = "npc_joey_110868");
		Load<TrackedGameObject>(t => t.uuid = "npc_joey_110868");
		// A second object with the same uuid does not replace the first entry.
		Assert.Same(first.gameObject, TrackedGameObject.trackedObjects["npc_joey_110868"]);
	}
}
