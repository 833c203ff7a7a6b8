/*
 * Each time this object is enabled, spawns prefabToSpawn at its position and rotation, parented
 * under container if one is set; a null prefab spawns nothing.
 */
using UnityEngine;

public class SpawnOnEnable : MonoBehaviour
{    
    public GameObject prefabToSpawn;
    public GameObject container;

    private void OnEnable()
    {
		if(prefabToSpawn != null) {
			GameObject spawn = Instantiate(prefabToSpawn);
			spawn.transform.position = transform.position;
			spawn.transform.rotation = transform.rotation;
			if(container != null) {
				spawn.transform.parent = container.transform;
			}
		}
    }
}
