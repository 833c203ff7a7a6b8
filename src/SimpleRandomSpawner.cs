/*
 * Spawns a randomly chosen prefab at a random point inside a box around this object after a random
 * delay, parenting each spawn under a container. Update counts remainingDelay down and may spawn
 * several times in one frame. SpawnAtRandomPosition picks the prefab and position, and SpawnPrefab
 * supplies the instance. With usePool on, Start fills one inactive list per prefab, SpawnPrefab
 * moves items from pooledItems to spawnedItems, and CleanSpawns moves any spawn that has gone
 * inactive back again each frame.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// WANTED multiple prefabs spawning within random same bounds
/// Ideally fairly simple to work with
/// </summary>
public class SimpleRandomSpawner : MonoBehaviour {
	
	/// <summary>
	/// The prefabs to pick from
	/// </summary>
	public GameObject[] prefabsToSpawn;
	
	/// <summary>
	/// How far away you can spawn
	/// </summary>
	public Bounds relativeBounds = new Bounds(Vector3.zero, new Vector3(5,5,0));
	
	/// <summary>
	/// The maximum delay before forcing a spawn
	/// </summary>
	public float maxSpawnDelay = 0.1f;
	
	/// <summary>
	/// The minimum delay between spawns
	/// </summary>
	public float minSpawnDelay = 0.05f;
	
	/// <summary>
	/// The randomize initial spawn delay.
	/// So that all spawners in the scene don't spawn in a synchronous fashion
	/// </summary>
	public bool randomStartDelay = true;
	
	/// <summary>
	/// The remainingDelay will flow from negative to positive time
	/// </summary>
	public float remainingDelay;
	
	/// <summary>
	/// Whether or not to use an early init object pool
	/// Otherwise spawns are instantiated from the original prefab each time
	/// </summary>
	public bool usePool;
	
	/// <summary>
	/// How many items to instantiate during awake per only going into the pool
	/// </summary>
	public int initPoolCount = 50;
	
	/// <summary>
	/// The spawn container (spawns will be parented to this gameobject)
	/// </summary>
	public GameObject container;
	
	/// <summary>
	/// The pooled items (dictionary of dictionaries) - key = prefab, value = list of items of prefab type
	/// </summary>
	Dictionary<GameObject, List<GameObject>> pooledItems = new Dictionary<GameObject, List<GameObject>>();
	
	/// <summary>
	/// The spawned items (dictionary of dictionaries) - key = prefab, value = list of items of prefab type
	/// </summary>
	Dictionary<GameObject, List<GameObject>> spawnedItems = new Dictionary<GameObject, List<GameObject>>();
	
	/// <summary>
	/// Make sure our container is in use if none is assigned.
	/// Also populate the pooledItems and spawnedItems dictionaries if we're using a pool
	/// </summary>
	void Start () {
		// A container created here sits at the scene root, so spawns are grouped but do not move
		// with this object.
		if(container == null) {
			container = new GameObject("SpawnGroup_"+gameObject.name);
		}
		Transform ct = container.transform;
		if(usePool) {
			GameObject currentInit;
			List<GameObject> subList;
			foreach(GameObject prefab in prefabsToSpawn) {
				subList = new List<GameObject>();
				// initPoolCount instances per prefab are made up front; e.g. 3 prefabs and the
				// default 50 give 150 inactive objects.
				for(int i = 0; i < initPoolCount; i++) {
					currentInit = Instantiate(prefab);
					currentInit.transform.parent = ct;
					currentInit.SetActive(false);
					subList.Add(currentInit);
				}
				// Each prefab becomes a dictionary key, so listing the same prefab twice in
				// prefabsToSpawn makes Add throw when pooling.
				pooledItems.Add(prefab, subList);
				spawnedItems.Add(prefab, new List<GameObject>());
			}
		}
		// Without this, remainingDelay keeps its inspector value, which is 0 unless set, so the
		// first Update spawns immediately.
		if(randomStartDelay) {
			remainingDelay = Random.Range(minSpawnDelay, maxSpawnDelay);
		}
	}
	
	/// <summary>
	/// Reduce the delay and spawn once it reaches 0 or below. Also reset the delay to a random number within the min/max spawn delay
	/// If this spawner is using a pool, clean up  past spawns if available
	/// </summary>
	void Update () {
		remainingDelay -= Time.deltaTime;
		// Leftover negative time carries into the next delay, so one long frame can spawn several
		// times; e.g. remainingDelay 0.05 and a 0.2 s frame leave -0.15, and at least two delays
		// of 0.05–0.1 s must be added before it passes 0.
		while(remainingDelay <= 0) {
			SpawnAtRandomPosition();
			remainingDelay += Random.Range(minSpawnDelay, maxSpawnDelay);
		}
		// Cleaning runs after spawning, so an item returned this frame is only reused on a later
		// frame.
		if(usePool) {
			CleanSpawns();
		}
	}
	
	/// <summary>
	/// Clean any inactive spawns for pooling purposes
	/// </summary>
	void CleanSpawns () {
		List<GameObject> allSpawns; //all spawned items in use
		List<GameObject> deadSpawns = new List<GameObject>(); //all items that are flagged for return to pool
		List<GameObject> allInits; //all pooled items (currently inactive)
		// Dead spawns are gathered first and moved afterwards, because removing from a List while
		// a foreach walks it throws.
		foreach(KeyValuePair<GameObject, List<GameObject>> pair in spawnedItems) {
			allSpawns = pair.Value;
			allInits = pooledItems[pair.Key];
			deadSpawns.Clear();
			foreach(GameObject spawnedItem in allSpawns) {
				// Only deactivation returns an item, and this component never deactivates its
				// spawns, so pooled spawns are reused only once something else switches them off.
				if(spawnedItem == null || !spawnedItem.activeInHierarchy) {
					deadSpawns.Add(spawnedItem);
				}
			}
			foreach(GameObject deadSpawn in deadSpawns) {
				allSpawns.Remove(deadSpawn);
				if(deadSpawn != null) allInits.Add(deadSpawn);
			}
		}
	}
	
	/// <summary>
	/// Spawns a random prefab at a random position within relativeBounds min and max
	/// Parents the new instance to container
	/// </summary>
	void SpawnAtRandomPosition () {
		Vector3 selfPos = this.transform.position;
		Vector3 finalMin = relativeBounds.min + selfPos;
		Vector3 finalMax = relativeBounds.max + selfPos;
		// Each axis is drawn independently between the box's world-space corners; the default size
		// of 5,5,0 has zero depth, so every spawn shares this object's z.
		Vector3 randomPos = new Vector3(Random.Range(finalMin.x, finalMax.x), Random.Range(finalMin.y, finalMax.y), Random.Range(finalMin.z, finalMax.z));
		// The int overload of Random.Range excludes its maximum, so the index stays within the
		// array.
		int randomIndex = Random.Range(0, prefabsToSpawn.Length);
		GameObject prefab = prefabsToSpawn[randomIndex];
		GameObject done = SpawnPrefab(prefab);
		done.transform.position = randomPos;
		done.transform.parent = container.transform;
	}
	
	/// <summary>
	/// Spawns a prefab either from the pool (if the list is available) or instantiates one from scratch (if not pooling or we're out)
	/// Returns the new instance
	/// </summary>
	/// <param name='prefab'>
	/// The prefab reference to spawn (or give back to spawn)
	/// </param>
	GameObject SpawnPrefab (GameObject prefab) {
		if(usePool) {
			List<GameObject> pool = pooledItems[prefab];
			GameObject select;
			// The last pool entry is taken so RemoveAt needs no shifting; an empty pool falls back
			// to Instantiate, and that instance is still tracked so it joins the pool once it goes
			// inactive.
			int selectIndex = pool.Count - 1;
			if(selectIndex > -1) {
				select = pool[selectIndex];
				pool.RemoveAt(selectIndex);
				select.SetActive(true);
			} else {
				select = Instantiate(prefab);
			}
			spawnedItems[prefab].Add(select);
			return select;
		} else {
			return Instantiate(prefab);
		}
	}
	
	/// <summary>
	/// Just a little helper to give you an idea of where and how big the boundaries are
	/// When you select a prefab with this component
	/// </summary>
	void OnDrawGizmos() {
		// The box is offset by position only; this object's rotation and scale are ignored, in the
		// same way as when spawn positions are computed.
		Gizmos.DrawWireCube(relativeBounds.center + this.transform.position, relativeBounds.size);
	}
}
