/*
 * On the first 3D collision with a masked layer, spawns a prefab at this object's position or the
 * first contact point, destroys itself and optionally the other object.
 */
using UnityEngine;

public class CollideToReplace : MonoBehaviour {
	public GameObject prefabToSpawn;
	public bool eraseOther;
	public bool spawnAtCollisionPoint;
	public bool isFinished;
	public bool blockReciprocation = true;
	public LayerMask layerMask = -1;

	public void OnCollisionEnter(Collision col)
	{
		if ((this.layerMask.value & 1 << col.gameObject.layer) > 0) {
			if (isFinished) {
				return;
			}
			// Marks another CollideToReplace finished so its own handler returns early instead of
			// spawning a second prefab.
			if (this.blockReciprocation) {
				CollideToReplace otherCtr = col.gameObject.GetComponent<CollideToReplace>();
				if (otherCtr != null) {
					otherCtr.isFinished = true;
				}
			}
			Vector3 pos = this.gameObject.transform.position;
			if (this.spawnAtCollisionPoint) {
				pos = col.contacts[0].point;
			}
			GameObject result = Instantiate(prefabToSpawn);
			result.transform.position = pos;
			Destroy(this.gameObject);
			if (this.eraseOther) {
				Destroy(col.gameObject);
			}
			// Destroy is deferred, so this flag stops later collision callbacks before removal
			// from spawning again.
			isFinished = true;
		}
	}
}
