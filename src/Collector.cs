/*
 * On a 3D trigger, a 3D collision or a 2D trigger, adds a Collectible's value to a named stat and
 * then tells it to Collect. The stat comes from this collector's own StatCollection when one is
 * set or found by id in Start, otherwise from the collection the collectible names.
 */
using UnityEngine;

public class Collector : MonoBehaviour {
	public StatCollection stats;
	public string statCollectionId = string.Empty;
	
	void Start()
	{
		if (this.stats == null && statCollectionId != string.Empty) {
			this.stats = StatCollection.collections[statCollectionId];
		}
	}
	
	void OnTriggerEnter2D(Collider2D col){
		attemptCollect(col.gameObject);
	}
	
	void OnTriggerEnter(Collider col)
	{
		attemptCollect(col.gameObject);
	}
	
	void OnCollisionEnter(Collision col)
	{
		attemptCollect(col.gameObject);
	}
	
	private void attemptCollect (GameObject collidingGameObject) {
		Collectible c = collidingGameObject.GetComponent<Collectible>();
		if (c != null) {
			if (this.stats) {
				var stat = this.stats.getStatObject(c.statName);
				stat.value += c.value;
			} else {
				var stat = StatCollection.collections[c.statCollectionId].getStatObject(c.statName);
				stat.value = stat.value + c.value;
			}
			c.Collect();
		}
	}
}
