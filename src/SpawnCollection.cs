/*
 * Asset that instantiates one uniformly random prefab from its list, leaving placement to the
 * caller.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "SpawnCollection")]
public class SpawnCollection : ScriptableObject {
	public GameObject[] prefabs;

	public GameObject spawnRandom() {
		return Instantiate(prefabs[Random.Range(0, prefabs.Length)]);
	}
}
