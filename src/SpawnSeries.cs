/*
 * Spawns the prefabs in spawns one at a time, spawnInterval seconds apart, at this object's
 * position as its siblings, then repeats the list or stops and can destroy itself. Start derives
 * whichever of duration and spawnInterval was left at 0. Update then walks seriesIndex through the
 * list, counting passes with repeatIndex.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Multi-spawner that spawns an ordered series of prefabs, optionally on repeat
/// </summary>
public class SpawnSeries : MonoBehaviour {
	
	/// <summary>
	/// Leave this at 0 to calculate based on interval at start
	/// </summary>
	[Tooltip("Leave this at 0 to calculate based on interval at start")]
	public float duration;
	
	/// <summary>
	/// Leave this at 0 to calculate based on duration at start
	/// </summary>
	[Tooltip("Leave this at 0 to calculate based on duration at start")]
	public float spawnInterval;
	
	/// <summary>
	/// The ordered spawns.
	/// </summary>
	public List<GameObject> spawns;
	
	/// <summary>
	/// If this series should continue or destroy itself after all spawns are done
	/// </summary>
	public bool destroyWhenDone = true;
	
	/// <summary>
	/// Remove past spawn steps from the order of spawns?
	/// Do not use this if you want to loop
	/// </summary>
	[Tooltip("Do not use this if you want to loop")]
	public bool removePastSteps;
	
	/// <summary>
	/// Angle the spawns towards the series rotation
	/// </summary>
	public bool spawnsMatchRotation = true;
	
	/// <summary>
	/// The series index.
	/// </summary>
	public int seriesIndex;
	
	/// <summary>
	/// How many times to repeat the series
	/// </summary>
	public int times = 1;
	
	/// <summary>
	/// The current repeat index.
	/// </summary>
	public int repeatIndex;
	
	/// <summary>
	/// The time until spawn.
	/// </summary>
	public float timeUntilSpawn;
	
	/// <summary>
	/// Whether the series is currently running or not. Set to true to this to restart
	/// </summary>
	public bool isRunning = true;

	void Start () {
		//fill in defaults based on set options here
		if(spawnInterval == 0) {
			// e.g. duration 6 with 3 spawns gives an interval of 2 s; this check runs first, so
			// when both are 0 the interval stays 0 and duration is then computed as 0.
			spawnInterval = duration/spawns.Count;
		}
		if(duration == 0) {
			duration = spawnInterval*spawns.Count;
		}
		isRunning = repeatIndex < times;
	}
	void Update () {
		if(isRunning) {
			timeUntilSpawn -= Time.deltaTime;
			// The loop lets one long frame fire several spawns that are due, and it re-checks
			// isRunning because finishing clears it.
			while(isRunning && timeUntilSpawn <= 0) {
				if(seriesIndex < spawns.Count) {
					SpawnPrefab(spawns[seriesIndex]);
					if(removePastSteps) {
						// With removePastSteps the head is dropped and seriesIndex stays put, so
						// the next item slides into the same index.
						spawns.RemoveAt(0);
					} else {
						seriesIndex += 1;
					}
					timeUntilSpawn += spawnInterval;
				} else {
					// A wrap is counted before this check succeeds, so starting from repeatIndex 0
					// the list plays times + 1 passes; e.g. times 1 wraps once at repeatIndex 0,
					// then stops at the end of the second pass.
					if(repeatIndex >= times) {
						//Done everything done repeats
						if(destroyWhenDone) {
							Destroy(gameObject);
						}
						//Stop running simple way
						isRunning = false;
						timeUntilSpawn = 0;
					} else {
						repeatIndex += 1;
						seriesIndex = 0;
					}
					// Breaking after a wrap or a finish leaves the next step for a later frame;
					// timeUntilSpawn is still due, so a restarted pass spawns on the next Update.
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Helper function to set whether or not this object should be running.
	/// It's just simpler to read alteredGameObject.SetRunning(true);
	/// </summary>
	/// <param name='shouldBeRunning'>
	/// Should be running.
	/// </param>
	public void SetRunning (bool shouldBeRunning) {
		isRunning = shouldBeRunning;
	}
	
	/// <summary>
	/// Appends a spawn to the end of our spawn order
	/// </summary>
	/// <param name='prefab'>
	/// Prefab to append
	/// </param>
	/// <param name='forceRun'>
	/// If you want to ensure that this spawn order turns on if it's off
	/// </param>
	public void AppendSpawn (GameObject prefab, bool forceRun = false) {
		spawns.Add(prefab);
		// A timer that has run out is reset to a full interval, so the appended prefab waits
		// spawnInterval instead of firing at once.
		if(timeUntilSpawn <= 0) {
			timeUntilSpawn = spawnInterval;
		}
		if(forceRun) {
			isRunning = true;
		}
	}
	
	/// <summary>
	/// Spawns the actual prefab instance
	/// </summary>
	/// <param name='prefab'>
	/// Prefab.
	/// </param>
	void SpawnPrefab (GameObject prefab) {
		GameObject spawn = Instantiate(prefab);
		// Spawns share this object's parent instead of becoming its children, so destroying the
		// series leaves them in place.
		spawn.transform.parent = this.transform.parent;
		spawn.transform.position = this.transform.position;
		if(spawnsMatchRotation) {
			spawn.transform.rotation = this.transform.rotation;
		}
	}
}
