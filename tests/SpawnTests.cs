/*
 * Checks Callable and the components that spawn or replace objects. Prefabs come from
 * Engine.CreatePrefab, and their copies are found by the (Clone) suffix on their names, either
 * among a parent's children or through Engine.FindAll. Most tests step a frame or an exact time
 * before checking, so any removals and spawns due by then have happened.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SpawnTests : SceneTest {
	/// <summary>
	/// Records each call as its call string and the sender's name, so tests can compare calls as
	/// plain strings.
	/// </summary>
	class RecordingCallable : Callable {
		public List<string> calls = new List<string>();

		public override void Call(string callString, GameObject sender) { this.calls.Add(callString + " from " + sender.name); }
	}

	class AwakeCounter : MonoBehaviour {
		/// <summary>
		/// The field is static, so it counts Awake across every instance and must be reset before
		/// it is read.
		/// </summary>
		public static int awakened;

		void Awake() { awakened++; }
	}

	/// <summary>
	/// Returns the names of a parent's direct children that are clones, in child order.
	/// </summary>
	static string[] Clones(GameObject parent) {
		return parent.transform.Cast<Transform>().Select(t => t.gameObject.name).Where(name => name.EndsWith("(Clone)")).ToArray();
	}

	/// <summary>
	/// Makes a named object at a position, turned about y.
	/// </summary>
	static GameObject At(string name, Vector3 position, float yRotation = 0) {
		var obj = new GameObject(name);
		obj.transform.position = position;
		obj.transform.localEulerAngles = new Vector3(0, yRotation, 0);
		return obj;
	}

	[Fact]
	public void CallableLogsWhoCalledAndWhat() {
		var log = new StringWriter();
		TextWriter console = System.Console.Out;
		System.Console.SetOut(log);
		// Standard output is restored in finally even if Call throws, so later tests still write
		// to the console.
		try {
			new Callable().Call("hello", new GameObject("Sender"));
		} finally {
			System.Console.SetOut(console);
		}
		// Only the start and end of the line are checked; the text between the sender's name and
		// ") called" is not.
		Assert.StartsWith("Sender(", log.ToString());
		Assert.EndsWith(") called to say hello" + System.Environment.NewLine, log.ToString());
	}

	[Fact]
	public void CallToReplaceSwapsTheSenderForARandomPrefabInItsPlace() {
		var replacer = new CallToReplace { matchScale = true, replacements = new SpawnCollection { prefabs = new[] { Engine.CreatePrefab("A"), Engine.CreatePrefab("B") } } };
		var parent = new GameObject("Parent");
		GameObject sender = At("Sender", new Vector3(1, 2, 3), 90);
		sender.transform.localScale = Vector3.one * 2;
		sender.transform.parent = parent.transform;
		// The sender sits under a parent at (1, 2, 3) with y rotation 90 and scale 2, and
		// matchScale has the replacement take that scale too.
		replacer.Call("swap", sender);
		Steps(1);
		Assert.False(sender);
		// The replacement takes the sender's place as the parent's only child.
		Transform replacement = parent.transform.Cast<Transform>().Single();
		// The replacement is picked at random from A and B, so either clone name is accepted.
		Assert.Contains(replacement.gameObject.name, new[] { "A(Clone)", "B(Clone)" });
		Assert.Equal(new Vector3(1, 2, 3).ToString(), replacement.position.ToString());
		Assert.Equal(90, replacement.localEulerAngles.y, 3);
		Assert.Equal(2, replacement.localScale.x);
	}

	[Fact]
	public void CollideToCallCallsOnceAfterMinCollisions() {
		var callable = new RecordingCallable();
		CollideToCall caller = new GameObject("Bumper").AddComponent<CollideToCall>();
		caller.callable = callable;
		caller.callString = "bumped";
		caller.minCollisions = 2;
		var hit = new Collision { gameObject = new GameObject("Ball") };
		caller.gameObject.SendMessage("OnCollisionEnter", hit);
		// The first collision is below the minCollisions of 2.
		Assert.Empty(callable.calls);
		caller.gameObject.SendMessage("OnCollisionEnter", hit);
		caller.gameObject.SendMessage("OnCollisionEnter", hit);
		// The second collision makes one call and the third adds nothing. The sender reported is
		// the bumper itself.
		Assert.Equal(new[] { "bumped from Bumper" }, callable.calls);
	}

	[Fact]
	public void CollideToCallCountsOnlyTheMasksLayersAndMayCallEachTime() {
		var callable = new RecordingCallable();
		CollideToCall caller = new GameObject("Bumper").AddComponent<CollideToCall>();
		caller.callable = callable;
		caller.layerMask = 1 << 3;
		caller.onlyCallOnce = false;
		caller.rootObj = new GameObject("Root");
		// An object on layer 0 is outside the mask and is not counted.
		caller.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject("Other layer") });
		Assert.Empty(callable.calls);
		var hit = new Collision { gameObject = new GameObject("Ball") { layer = 3 } };
		caller.gameObject.SendMessage("OnCollisionEnter", hit);
		caller.gameObject.SendMessage("OnCollisionEnter", hit);
		// Both layer 3 hits call because onlyCallOnce is off. The call string is empty, and
		// rootObj is reported as the sender.
		Assert.Equal(new[] { " from Root", " from Root" }, callable.calls);
	}

	[Fact]
	public void CollideToReplaceSpawnsItsPrefabAndDestroysItself() {
		CollideToReplace replacer = At("Crate", new Vector3(1, 0, 0)).AddComponent<CollideToReplace>();
		replacer.prefabToSpawn = Engine.CreatePrefab("Debris");
		GameObject other = At("Ball", new Vector3(2, 0, 0));
		replacer.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
		Steps(1);
		Assert.False(replacer.gameObject);
		Assert.True(other);
		// The debris takes the crate's position at x 1, not the ball's position at 2.
		Assert.Equal(1, Engine.FindAll("Debris(Clone)").Single().transform.position.x);
	}

	[Fact]
	public void CollideToReplaceBlocksReciprocationAndMaySpawnAtTheContact() {
		CollideToReplace first = At("First", Vector3.zero).AddComponent<CollideToReplace>();
		CollideToReplace second = At("Second", Vector3.one).AddComponent<CollideToReplace>();
		first.prefabToSpawn = second.prefabToSpawn = Engine.CreatePrefab("Debris");
		first.spawnAtCollisionPoint = first.eraseOther = true;
		// First is set to erase the other object and to spawn at the contact point at y 5.
		first.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = second.gameObject, contacts = new[] { new ContactPoint { point = new Vector3(0, 5, 0) } } });
		second.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = first.gameObject });
		Steps(1);
		Assert.False(first.gameObject);
		Assert.False(second.gameObject);
		// Both objects are gone, but only one debris appears, at the contact point, so second's
		// own collision spawned nothing.
		Assert.Equal(5, Engine.FindAll("Debris(Clone)").Single().transform.position.y);
	}

	[Theory]
	[InlineData(100, 1)]
	[InlineData(0, 0)]
	public void ChanceSpawnSpawnsInItsPlaceByChanceAndAlwaysGoes(float chance, int spawned) {
		var parent = new GameObject("Parent");
		ChanceSpawn spawner = At("Spawner", new Vector3(0, 3, 0), 45).AddComponent<ChanceSpawn>();
		spawner.transform.parent = parent.transform;
		spawner.possibleSpawns = new[] { Engine.CreatePrefab("Tree") };
		// A chance of 100 always spawns and a chance of 0 never does, as the two data rows show.
		spawner.chanceOfSpawning = chance;
		Steps(1);
		Assert.False(spawner.gameObject);
		// Counts the parent's children at the spawner's height of 3 and y rotation of 45.
		Assert.Equal(spawned, parent.transform.Cast<Transform>().Count(t => t.position.y == 3 && System.Math.Abs(t.localEulerAngles.y - 45) < 0.01f));
	}

	[Fact]
	public void SimpleRandomSpawnerSpawnsRandomPrefabsInItsBoxUnderTheContainer() {
		SimpleRandomSpawner spawner = At("Spawner", new Vector3(10, 0, 0)).AddComponent<SimpleRandomSpawner>();
		spawner.prefabsToSpawn = new[] { Engine.CreatePrefab("A"), Engine.CreatePrefab("B") };
		spawner.relativeBounds = new Bounds(Vector3.zero, new Vector3(4, 2, 0));
		// Delays of 0.1 to 0.2 s over 250 frames of 0.02 s, 5 s in all, give between 25 and 50
		// spawns. The asserted range allows one extra either side.
		spawner.minSpawnDelay = 0.1f;
		spawner.maxSpawnDelay = 0.2f;
		spawner.container = new GameObject("Container");
		Steps(250);
		Transform[] spawns = spawner.container.transform.Cast<Transform>().ToArray();
		Assert.InRange(spawns.Length, 24, 51);
		Assert.All(spawns, t => Assert.Contains(t.gameObject.name, new[] { "A(Clone)", "B(Clone)" }));
		// relativeBounds of size 4 × 2 × 0, centred on the spawner at x 10, keeps x in 8 to 12, y
		// in -1 to 1 and z at 0.
		Assert.All(spawns, t => Assert.True(t.position.x >= 8 && t.position.x <= 12 && t.position.y >= -1 && t.position.y <= 1 && t.position.z == 0));
		// Both prefabs must appear among the spawns.
		Assert.Equal(2, spawns.Select(t => t.gameObject.name).Distinct().Count());
	}

	[Fact]
	public void SpawnerPoolTakesBackAnInactiveSpawnAndReusesIt() {
		SimpleRandomSpawner spawner = new GameObject("Spawner").AddComponent<SimpleRandomSpawner>();
		spawner.prefabsToSpawn = new[] { Engine.CreatePrefab("A") };
		spawner.usePool = true;
		spawner.initPoolCount = 1;
		// With no random start delay and a pool of one, the first spawn is in place within half a
		// second.
		spawner.randomStartDelay = false;
		spawner.minSpawnDelay = spawner.maxSpawnDelay = 1;
		Engine.Step(0.5f);
		GameObject spawn = spawner.container.transform.Cast<Transform>().Single().gameObject;
		Assert.True(spawn.activeSelf);
		spawn.SetActive(false);
		Engine.Step(0.2f);
		Engine.Step(0.5f);
		// At 1.2 s the spawner takes the deactivated spawn back and reactivates that same object
		// instead of making a new one.
		Assert.Same(spawn, spawner.container.transform.Cast<Transform>().Single().gameObject);
		Assert.True(spawn.activeSelf);
		// A destroyed spawn is dropped rather than pooled, so the next spawn is a live object.
		Object.Destroy(spawn);
		Engine.Step(0.5f);
		Engine.Step(0.5f);
		Assert.True(spawner.container.transform.Cast<Transform>().Single().gameObject);
	}

	static SpawnSeries Series(params string[] prefabs) {
		var parent = new GameObject("Parent");
		SpawnSeries series = new GameObject("Series").AddComponent<SpawnSeries>();
		series.transform.parent = parent.transform;
		series.spawns = prefabs.Select(Engine.CreatePrefab).ToList();
		// Each series spawns one step per second unless a test changes the interval.
		series.spawnInterval = 1;
		return series;
	}

	[Fact]
	public void SpawnSeriesSpawnsInOrderTimesPlusOnePassesThenGoes() {
		SpawnSeries series = Series("A", "B");
		GameObject parent = series.transform.parent.gameObject;
		// Ten seconds run two passes over A and B, and after that the series object is gone.
		Steps(20, 0.5f);
		Assert.False(series.gameObject);
		Assert.Equal(new[] { "A(Clone)", "B(Clone)", "A(Clone)", "B(Clone)" }, Clones(parent));
	}

	[Fact]
	public void SpawnSeriesDerivesItsIntervalAndMayRemovePastSteps() {
		SpawnSeries series = Series("A", "B");
		series.spawnInterval = 0;
		series.duration = 4;
		series.removePastSteps = true;
		GameObject parent = series.transform.parent.gameObject;
		Engine.Step(0.5f);
		// With spawnInterval 0, the interval comes from the duration divided by the step count: 4
		// / 2 = 2.
		Assert.Equal(2, series.spawnInterval);
		Steps(10, 0.5f);
		Assert.Empty(series.spawns);
		// removePastSteps drops each step once it has spawned, so the list ends empty and only one
		// pass of A and B is made.
		Assert.Equal(new[] { "A(Clone)", "B(Clone)" }, Clones(parent));
	}

	[Fact]
	public void AppendSpawnRestartsAStoppedSeriesAfterAFullInterval() {
		SpawnSeries series = Series("A");
		series.destroyWhenDone = false;
		GameObject parent = series.transform.parent.gameObject;
		Steps(10, 0.5f);
		// With destroyWhenDone off, the stopped series object remains, so it can be restarted.
		Assert.False(series.isRunning);
		series.AppendSpawn(Engine.CreatePrefab("B"), true);
		Engine.Step(0.5f);
		// Half a second after the append, only the two earlier A clones exist.
		Assert.Equal(2, Clones(parent).Length);
		Engine.Step(0.5f);
		// B spawns a full 1 s interval after the append.
		Assert.Equal(new[] { "A(Clone)", "A(Clone)", "B(Clone)" }, Clones(parent));
	}

	[Fact]
	public void SpawnOnDestroySpawnsWhereTheObjectWasButNotAtQuit() {
		SpawnOnDestroy spawner = At("Barrel", new Vector3(1, 2, 3), 30).AddComponent<SpawnOnDestroy>();
		spawner.prefabToSpawn = Engine.CreatePrefab("Smoke");
		Steps(1);
		Object.Destroy(spawner.gameObject);
		Steps(1);
		Transform smoke = Engine.FindAll("Smoke(Clone)").Single().transform;
		Assert.Equal(new Vector3(1, 2, 3).ToString(), smoke.position.ToString());
		// The smoke takes the barrel's position and its y rotation of 30.
		Assert.Equal(30, smoke.localEulerAngles.y, 3);

		AwakeCounter.awakened = 0;
		spawner = new GameObject("Barrel").AddComponent<SpawnOnDestroy>();
		spawner.prefabToSpawn = Engine.CreatePrefab("Counted");
		spawner.prefabToSpawn.AddComponent<AwakeCounter>();
		Engine.Quit();
		// After Engine.Quit the counter is still 0, so no Counted clone woke during the shutdown.
		Assert.Equal(0, AwakeCounter.awakened);
	}

	[Fact]
	public void SpawnOnEnableSpawnsEachTimeUnderTheContainer() {
		var container = new GameObject("Container");
		// Load sets the prefab, container and position while the object is inactive, and
		// activating it spawns the first Spark.
		SpawnOnEnable spawner = Load<SpawnOnEnable>(s => {
			s.prefabToSpawn = Engine.CreatePrefab("Spark");
			s.container = container;
			s.transform.position = new Vector3(0, 4, 0);
		});
		spawner.gameObject.SetActive(false);
		spawner.gameObject.SetActive(true);
		// Disabling and re-enabling spawns a second Spark, and both sit at y 4 under the
		// container.
		Assert.Equal(new[] { 4f, 4f }, container.transform.Cast<Transform>().Select(t => t.position.y));
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TimedDestructerDestroysOrDisablesOnTimeout(bool disableOnTimeout) {
		TimedDestructer destructer = Load<TimedDestructer>(d => {
			// Equal bounds fix the lifetime at exactly 1 s.
			d.minSecondsToDestruct = d.maxSecondsToDestruct = 1;
			d.disableOnTimeout = disableOnTimeout;
			d.resetOnAwake = true;
		});
		Engine.Step(0.5f);
		Assert.True(destructer.gameObject.activeInHierarchy);
		Engine.Step(0.5f);
		Assert.False(destructer.gameObject.activeInHierarchy);
		// The object still exists only when it was disabled rather than destroyed.
		Assert.Equal(disableOnTimeout, (bool)destructer.gameObject);
		if (disableOnTimeout) {
			// Back from a pool, it gets a new lifetime.
			destructer.gameObject.SetActive(true);
			Engine.Step(0.5f);
			// With resetOnAwake set, the timer starts again on reactivation, so 0.5 s later the
			// object is still active.
			Assert.True(destructer.gameObject.activeInHierarchy);
		}
	}

	[Fact]
	public void TimedReplaceReplacesTheObjectAfterItsDuration() {
		TimedReplace replacer = At("Egg", new Vector3(0, 1, 0), 60).AddComponent<TimedReplace>();
		replacer.prefabToSpawn = Engine.CreatePrefab("Chick");
		replacer.duration = 1;
		Engine.Step(0.5f);
		// Only half of the 1 s duration has passed, so nothing has spawned yet.
		Assert.Empty(Engine.FindAll("Chick(Clone)"));
		Engine.Step(0.5f);
		Assert.False(replacer.gameObject);
		Transform chick = Engine.FindAll("Chick(Clone)").Single().transform;
		Assert.Equal(1, chick.position.y);
		// The chick takes the egg's height of 1 and its y rotation of 60.
		Assert.Equal(60, chick.localEulerAngles.y, 3);
	}
}
