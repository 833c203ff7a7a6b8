/*
 * Pickup that a collector triggers: Collect hides or destroys the object, then spawns an optional
 * effect in its place; the stat fields are read by the collector.
 */
using UnityEngine;

public class Collectible : MonoBehaviour {
	private bool collected;

	public GameObject collectionSpawn;
	public string id = string.Empty;
	public string statCollectionId = "game-stats";
	public string statName = "score";
	public float value = 1.0f;
	public bool disableOnCollect = true;

	void Start () {
		collected = false;
	}
	
	void Update () {
		
	}
	
	public void Collect () {
		// The flag stops repeated calls from collecting twice.
		if (collected) {
			return;
		}
		if (this.disableOnCollect) {
			this.gameObject.SetActive(false);
		} else {
			// Destroy is deferred to the end of the frame, so the transform below is still
			// readable.
			Destroy(this.gameObject);
		}
		collected = true;
		if (collectionSpawn != null) {
			GameObject result = Instantiate(collectionSpawn);
			result.transform.parent = this.transform.parent;
			result.transform.position = this.transform.position;
			result.transform.rotation = this.transform.rotation;			
		}
	}
}
