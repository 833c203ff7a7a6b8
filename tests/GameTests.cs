/*
 * Drives the whole pachinko scene and the TimeWiggler singleton frame by frame. The tests check
 * how the game switches between worlds, the time scale it sets and the fixed step that follows
 * that scale.
 */
using UnityEngine;
using Xunit;

public class GameTests : SceneTest {
	[Fact]
	public void GameEntersThePathWorldAtScoreSixAndLeavesWhenItsTimePassesTheScore() {
		PachinkoScene scene = PachinkoScene.Build();
		GameManager game = scene.game;
		// Time.time below 30 caps each loop, so a world that never switches ends the test instead
		// of hanging it.
		while (!game.pathWorld.activeSelf && Time.time < 30) {
			scene.Step(0.02f);
		}
		// The path world opens when the score reaches 6; the pachinko world is then hidden and
		// time runs at 0.6.
		Assert.Equal(6, scene.score.value);
		Assert.False(game.pachinkoWorld.activeSelf);
		Assert.Equal(0.6f, Time.timeScale);
		float entered = Time.time;
		while (game.pathWorld.activeSelf && Time.time < 30) {
			scene.Step(0.02f);
		}
		Assert.True(game.pachinkoWorld.activeSelf);
		Assert.Equal(1, Time.timeScale);
		// The stay in the path world lasts about as many seconds as the score of 6, within 0.05
		// either way.
		Assert.InRange(Time.time - entered, 5.95f, 6.05f);
		// One more frame lets both counters' text catch up with the score and with the left
		// launcher's spawn count.
		scene.Step(0.02f);
		Assert.Equal(scene.score.value.ToString(), game.scoreCounter.text);
		Assert.StartsWith(game.leftLauncher.GetComponent<SpawnSeries>().spawns.Count + ":", game.spawnCounter.text);
	}

	[Fact]
	public void TimeWigglerIsOnePersistentInstanceThatSetsTheRate() {
		int inits = 0;
		TimeWiggler.InitAction onInit = () => inits++;
		TimeWiggler.OnInit += onInit;
		TimeWiggler wiggler = new GameObject("Time").AddComponent<TimeWiggler>();
		TimeWiggler second = new GameObject("Time").AddComponent<TimeWiggler>();
		Steps(1);
		// The handler is removed before the asserts, so the static event keeps nothing from this
		// test.
		TimeWiggler.OnInit -= onInit;
		Assert.Same(wiggler, TimeWiggler.instance);
		Assert.False(second.gameObject);
		Assert.Equal(1, inits);
		wiggler.ForceTimeRate(0.5f);
		Assert.Equal(0.5f, Time.timeScale);
		// The fixed step scales with the rate: 0.02 × 0.5 = 0.01.
		Assert.Equal(0.01f, Time.fixedDeltaTime, 5);
	}

	[Fact]
	public void RateIsHeldAtZeroAndSlidesOverUnscaledSeconds() {
		TimeWiggler wiggler = new GameObject("Time").AddComponent<TimeWiggler>();
		wiggler.ForceTimeRate(0.5f);
		wiggler.ForceTimeRate(-1);
		Assert.Equal(0, Time.timeScale);
		// A negative rate is held at 0, while the fixed step keeps the 0.01 it got from the 0.5
		// rate.
		Assert.Equal(0.01f, Time.fixedDeltaTime, 5);
		wiggler.SlideTimeRate(0.2f, 1, 2);
		Engine.Step(0.5f);
		// The slide from 0.2 to 1 over 2 seconds advances even at time scale 0. A quarter of the
		// way, after 0.5 s, gives 0.2 + 0.8 × 0.25 = 0.4, and by 2.5 s the rate has reached 1.
		Assert.Equal(0.4f, Time.timeScale, 4);
		Engine.Step(2);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void PauseButtonPausesAndUnpauses() {
		TimeWiggler wiggler = new GameObject("Time").AddComponent<TimeWiggler>();
		wiggler.ForceTimeRate(0.5f);
		Input.Press("Pause");
		Engine.Step(0.02f);
		Engine.Step(0.02f);
		Assert.True(wiggler.isPaused);
		Assert.Equal(0, Time.timeScale);
		Input.Press("Pause");
		Engine.Step(0.02f);
		Assert.False(wiggler.isPaused);
		// Unpausing restores the 0.5 rate that was in force before the pause.
		Assert.Equal(0.5f, Time.timeScale);
	}
}
