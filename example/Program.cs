/*
 * The start: runs the pachinko game's scene for 40 real seconds at 50 frames a second. Once a second
 * of game time, and whenever the game changes world, it prints the two counters (which the game
 * updates only in the pachinko world), the score stat, the active world, the time rate and the path
 * follower's place.
 */
using System;
using UnityEngine;

public static class Program {
	public static void Main() {
		PachinkoScene scene = PachinkoScene.Build();
		float nextPrint = 0;
		bool wasInPathWorld = false;
		for (int frame = 0; frame < 2000; frame++) {
			scene.Step(0.02f);
			bool inPathWorld = scene.game.pathWorld.activeSelf;
			if (Time.time >= nextPrint || inPathWorld != wasInPathWorld) {
				nextPrint = Mathf.FloorToInt(Time.time) + 1;
				Console.WriteLine("t {0,5:0.00}  spawns {1,-10} score {2,-4} (stat {3,2})  {4,-14} rate {5:0.0}  follower {6}",
					Time.time, scene.game.spawnCounter.text, scene.game.scoreCounter.text, scene.score.value,
					inPathWorld ? "path world" : "pachinko world", Time.timeScale, scene.follower.transform.position);
			}
			wasInPathWorld = inPathWorld;
		}
		Engine.Quit();
	}
}
