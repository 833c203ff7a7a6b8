/*
 * Switches between two worlds driven by broadcast events and the score stat. Each
 * "ExtraNormalBall" event feeds a ball prefab to both launchers and enters the path world once
 * score minus time already spent there reaches 6. In the path world, Update accumulates time and
 * returns to the pachinko world once that time passes the score; timeInPathWorld is never reset,
 * so each visit spends score. Start needs "game-stats" to hold a "score" stat.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
	public GameObject pachinkoWorld;
	public GameObject pathWorld;
	
	public GameObject leftLauncher;
	public GameObject rightLauncher;
	public GameObject normalLeftBallPrefab;
	public GameObject normalRightBallPrefab;
	
	public Text spawnCounter;
	public Text scoreCounter;
	
	const float pathWorldScoreThreshold = 6f;
	private ClampedFloatStat scoreStat;
	private float timeInPathWorld;
	/// <summary>
	/// 0 means the pachinko world is shown, 1 the path world.
	/// </summary>
	private int depth;

	// Use this for initialization
	void Start () {
		BroadcastEvent.AddHandler(this.handleEvent);
		this.scoreStat = StatCollection.collections["game-stats"].getStatObject("score");
	}
	
	// Update is called once per frame
	void Update () {
		if (this.depth == 0)
		{
			// Shows the left launcher's spawn count and time to next spawn, e.g. "3:0.250".
			this.spawnCounter.text = string.Format("{0}:{1:0.000}", this.leftLauncher.GetComponent<SpawnSeries>().spawns.Count, this.leftLauncher.GetComponent<SpawnSeries>().timeUntilSpawn);
			this.scoreCounter.text = string.Format("{0}", this.scoreStat.value);
		}
		else if (this.depth == 1) {
			this.timeInPathWorld += Time.deltaTime;
			// Entering with score 10 and no time spent, the return comes after just over 10
			// seconds; re-entry then needs a score a little over 16.
			if (this.timeInPathWorld > this.scoreStat.value) {
				// if the level is over when you're in Path World, go back to Pachinko World
				this.exitPathWorld();
			}
		}
	}
	
	// Event handling
	private void handleEvent(BroadcastEvent evt) {
		switch (evt.name) {			
			case "ExtraNormalBall":
				// fuel the machine
				leftLauncher.GetComponent<SpawnSeries>().AppendSpawn(normalLeftBallPrefab, true);
				rightLauncher.GetComponent<SpawnSeries>().AppendSpawn(normalRightBallPrefab, true);

				// check whether we should enter Path World
				if (this.scoreStat.value - timeInPathWorld >= GameManager.pathWorldScoreThreshold) {
					this.enterPathWorld();
				}
				break;
		}
	}

	private void enterPathWorld() {
		this.pachinkoWorld.SetActive(false);
		this.pathWorld.SetActive(true);
		this.depth = 1;
		TimeWiggler.instance.ForceTimeRate(0.6f);
	}
	
	private void exitPathWorld() {
		this.pathWorld.SetActive(false);
		this.pachinkoWorld.SetActive(true);
		this.depth = 0;
		TimeWiggler.instance.ForceTimeRate(1);
	}
}
