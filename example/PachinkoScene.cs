/*
 * The host's part for the pachinko game: builds in code the scene that GameManager expects, as the
 * engine would load it, and stands in for the physics that would carry each launched ball into the
 * pocket, delivering it there as a trigger a second after it appears.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PachinkoScene {
	public GameManager game;
	public ClampedFloatStat score;
	public SimplePathFollower follower;
	GameObject pocket;
	readonly Dictionary<GameObject, float> ballsSeen = new Dictionary<GameObject, float>();

	public static PachinkoScene Build() {
		var scene = new PachinkoScene();
		// The scene wakes as a whole once it is wired, as when the engine loads it.
		var root = new GameObject("Scene");
		root.SetActive(false);

		var stats = Child("Stats", root);
		scene.score = stats.AddComponent<ClampedFloatStat>();
		scene.score.id = "score";
		scene.score.max = 1000;
		stats.AddComponent<StatCollection>().collectionId = "game-stats";
		Child("Time", root).AddComponent<TimeWiggler>();

		var pachinkoWorld = Child("Pachinko World", root);
		scene.pocket = Child("Pocket", pachinkoWorld);
		scene.pocket.AddComponent<Collider>();
		scene.pocket.AddComponent<Collector>().statCollectionId = "game-stats";
		scene.pocket.AddComponent<OverlapToBroadcastEvent>().eventToBroadcast = new BroadcastEvent { name = "ExtraNormalBall" };

		var pathWorld = Child("Path World", root);
		pathWorld.SetActive(false);
		var path = Child("Path", pathWorld).AddComponent<SimplePath>();
		path.uuid = "path";
		path.loopStyle = SimplePath.PathLoopStyle.PingPong;
		path.pathPoints = new PathPoint[3];
		for (int i = 0; i < path.pathPoints.Length; i++) {
			path.pathPoints[i] = Child("Point " + i, pathWorld).AddComponent<PathPoint>();
			path.pathPoints[i].transform.position = new Vector3(i * 4, i % 2 * 3, 0);
			path.pathPoints[i].waitDuration = 0.5f;
		}
		scene.follower = Child("Follower", pathWorld).AddComponent<SimplePathFollower>();
		scene.follower.path = path;

		scene.game = Child("Game Manager", root).AddComponent<GameManager>();
		scene.game.pachinkoWorld = pachinkoWorld;
		scene.game.pathWorld = pathWorld;
		scene.game.normalLeftBallPrefab = Ball("Left Ball");
		scene.game.normalRightBallPrefab = Ball("Right Ball");
		scene.game.leftLauncher = Launcher("Left Launcher", pachinkoWorld, scene.game.normalLeftBallPrefab, -3);
		scene.game.rightLauncher = Launcher("Right Launcher", pachinkoWorld, scene.game.normalRightBallPrefab, 3);
		scene.game.spawnCounter = Child("Spawn Counter", root).AddComponent<Text>();
		scene.game.scoreCounter = Child("Score Counter", root).AddComponent<Text>();

		root.SetActive(true);
		return scene;
	}

	/// <summary>
	/// One frame, after delivering to the pocket each ball that has been in play for a second
	/// </summary>
	public void Step(float seconds) {
		foreach (Transform child in this.game.pachinkoWorld.transform) {
			if (child.gameObject.activeInHierarchy && child.GetComponent<Collectible>() != null) {
				if (!this.ballsSeen.ContainsKey(child.gameObject)) {
					this.ballsSeen[child.gameObject] = Time.time;
				} else if (Time.time - this.ballsSeen[child.gameObject] >= 1) {
					this.pocket.SendMessage("OnTriggerEnter", child.GetComponent<Collider>());
				}
			}
		}
		Engine.Step(seconds);
	}

	static GameObject Child(string name, GameObject parent) {
		var obj = new GameObject(name);
		obj.transform.parent = parent.transform;
		return obj;
	}

	static GameObject Ball(string name) {
		GameObject ball = Engine.CreatePrefab(name);
		ball.AddComponent<Collider>();
		ball.AddComponent<Collectible>();
		return ball;
	}

	static GameObject Launcher(string name, GameObject world, GameObject ball, float x) {
		GameObject launcher = Child(name, world);
		launcher.transform.position = new Vector3(x, 5, 0);
		SpawnSeries series = launcher.AddComponent<SpawnSeries>();
		series.spawns = new List<GameObject> { ball };
		series.spawnInterval = 1;
		series.destroyWhenDone = false;
		return launcher;
	}
}
