/*
 * Counts down duration seconds from Start, then instantiates prefabToSpawn at this object's
 * position and rotation and destroys this object; clearing active before then halts the countdown.
 */
using UnityEngine;

/// <summary>
/// TimedReplace spawns a prefab at this object's position and rotation after duration seconds and destroys this object
/// </summary>
public class TimedReplace : MonoBehaviour {
	public GameObject prefabToSpawn;
	
	float durationRemaining;
	public float duration = 5;
	public bool active = true;
	
	public void Start () {
		durationRemaining = duration;
		active = true;
	}
	
	void Update () {
		if(active) {
			durationRemaining -= Time.deltaTime;
			if(durationRemaining <= 0) {
				replaceMe();
			}
		}
	}
	
	void replaceMe() {
		Transform tf = this.transform;
		GameObject go = Instantiate(prefabToSpawn);
		go.transform.position = tf.position;
		go.transform.rotation = tf.rotation;
		Destroy(gameObject);
	}
}
