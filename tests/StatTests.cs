/*
 * Tests for clamped float stats, stat collections and their shared id registry, and
 * collector/collectible pickups, built as scene objects. Each test sets up objects, advances
 * frames with Steps or Engine.Step, and then checks stat values, listener calls, registry entries
 * or spawned objects.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StatTests : SceneTest {
	/// <summary>
	/// Sets the id and adds one ClampedFloatStat per id in argument order, so GetComponents index 1
	/// is the second id.
	/// </summary>
	static StatCollection Collection(string collectionId, params string[] statIds) {
		return Load<StatCollection>(collection => {
			collection.collectionId = collectionId;
			foreach (string statId in statIds) {
				collection.gameObject.AddComponent<ClampedFloatStat>().id = statId;
			}
		});
	}

	[Fact]
	public void ClampedFloatStatClampsAndTellsItsListener() {
		var heard = new List<(float, float)>();
		ClampedFloatStat stat = new GameObject("Stats").AddComponent<ClampedFloatStat>();
		stat.max = 10;
		stat.defaultValue = 5;
		stat.listener = (newValue, lastValue, s) => heard.Add((newValue, lastValue));
		Steps(1);
		stat.value = 12;
		stat.value = -3;
		Assert.Equal(0, stat.value);
		// The first step reports the default, 5 from 0; 12 clamps to the max, 10 from 5; -3 clamps
		// to 0, from 10.
		Assert.Equal(new[] { (5f, 0f), (10f, 5f), (0f, 10f) }, heard);
	}

	[Fact]
	public void ClampedFloatStatAppliesIncrementsPerSecond() {
		ClampedFloatStat stat = new GameObject("Stats").AddComponent<ClampedFloatStat>();
		stat.max = 10;
		stat.applyIncrements = true;
		stat.incrementsPerSecond = 2;
		Engine.Step(0.5f);
		Engine.Step(1);
		// Half a second at 2 per second adds 1, then one second adds 2, for a total of 3, checked
		// to 4 decimal places.
		Assert.Equal(3, stat.value, 4);
	}

	[Fact]
	public void StatCollectionFindsItsStatsByIdAndIsRegisteredUntilDestroyed() {
		StatCollection collection = Collection("player", "hp", "mp");
		Assert.Same(collection, StatCollection.collections["player"]);
		Assert.Same(collection.GetComponents<ClampedFloatStat>()[1], collection.getStatObject("mp"));
		Object.Destroy(collection.gameObject);
		Steps(1);
		Assert.False(StatCollection.collections.ContainsKey("player"));
	}

	[Fact]
	public void DuplicateCollectionIdIsDeniedAndItsDestructionLeavesTheFirst() {
		StatCollection first = Collection("player", "hp");
		StatCollection duplicate = Collection("player", "hp");
		// A second collection with the same id does not replace the first, and destroying it must
		// not remove the first's entry.
		Assert.Same(first, StatCollection.collections["player"]);
		Object.Destroy(duplicate.gameObject);
		Steps(1);
		Assert.Same(first, StatCollection.collections["player"]);
	}

	[Fact]
	public void CollectorAddsTheCollectiblesValueAndItGoesLeavingItsSpawn() {
		ClampedFloatStat score = Collection("game-stats", "score").getStatObject("score");
		score.max = 100;
		Collector collector = new GameObject("Pocket").AddComponent<Collector>();
		collector.statCollectionId = "game-stats";
		var parent = new GameObject("Parent");
		Collectible coin = new GameObject("Coin").AddComponent<Collectible>();
		coin.transform.position = new Vector3(1, 1, 0);
		coin.transform.parent = parent.transform;
		coin.value = 2;
		coin.collectionSpawn = Engine.CreatePrefab("Sparkle");
		Steps(1);
		// Calls the collector's trigger handler directly, passing a collider added to the coin.
		collector.gameObject.SendMessage("OnTriggerEnter", coin.gameObject.AddComponent<Collider>());
		Assert.Equal(2, score.value);
		Assert.False(coin.gameObject.activeSelf);
		coin.Collect();
		// The Sparkle clone is parented like the coin and takes the coin's x position of 1.
		Transform sparkle = parent.transform.Cast<Transform>().Single(t => t.gameObject.name == "Sparkle(Clone)");
		Assert.Equal(1, sparkle.position.x);
	}

	[Fact]
	public void CollectorWithoutStatsUsesTheCollectiblesCollection() {
		ClampedFloatStat gems = Collection("bag", "gems").getStatObject("gems");
		gems.max = 100;
		Collector collector = new GameObject("Hand").AddComponent<Collector>();
		Collectible gem = new GameObject("Gem").AddComponent<Collectible>();
		gem.statCollectionId = "bag";
		gem.statName = "gems";
		gem.disableOnCollect = false;
		Steps(1);
		// This collector has no collection id, so the gem's own bag and gems stat receive the
		// value, and 1 is expected with the gem's value left unset.
		collector.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = gem.gameObject });
		Steps(1);
		Assert.Equal(1, gems.value);
		// With disableOnCollect false, the gem is expected to be destroyed after the second step,
		// so its Unity object compares false.
		Assert.False(gem.gameObject);
	}
}
