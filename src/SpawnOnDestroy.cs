/*
 * When this object is destroyed, instantiates prefabToSpawn at its position, and at its rotation
 * if matchRotation is set, but not during application shutdown.
 */
using UnityEngine;

public class SpawnOnDestroy : MonoBehaviour {
	
	public GameObject prefabToSpawn;
	bool appIsQuitting = false;
	public bool matchRotation = true;
	
	void OnDestroy() {
		if(appIsQuitting) {
			return;
		}
		GameObject spawn = Instantiate(prefabToSpawn);
		spawn.transform.position = transform.position;
		if(matchRotation) {
			spawn.transform.rotation = transform.rotation;
		}
	}
	
	void OnApplicationQuit() {
		appIsQuitting = true;
	}
}
