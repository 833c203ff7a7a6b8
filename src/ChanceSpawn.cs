/*
 * One-shot spawner that rolls a percent chance on Start, instantiates one random prefab under the
 * same parent on success, and always destroys itself.
 */
using UnityEngine;

public class ChanceSpawn : MonoBehaviour {
	public GameObject[] possibleSpawns;
	public float chanceOfSpawning = 100;
	public bool autoAlign = true;
	
	void Start () {
		// chanceOfSpawning is a percentage: 25 passes about one roll in four.
		if(Random.Range(0.0f, 100.0f) < chanceOfSpawning)
		{
			int index = Random.Range(0, possibleSpawns.Length);
			GameObject result = Instantiate(possibleSpawns[index]);
			result.transform.parent = transform.parent;
			if(autoAlign)
			{
				result.transform.position = transform.position;
				result.transform.rotation = transform.rotation;
			}
		}
		Destroy(gameObject);
	}
}
