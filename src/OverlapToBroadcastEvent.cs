/*
 * Broadcasts its event when anything on a masked layer touches it through a 3D or 2D trigger or
 * collision, optionally destroying itself afterward.
 */
using UnityEngine;

public class OverlapToBroadcastEvent : MonoBehaviour {
	public BroadcastEvent eventToBroadcast;
	public bool destroySelf;
	public LayerMask layerMask = -1;

	void OnTriggerEnter(Collider col) {
		Perform(col.gameObject);
	}
	
	void OnTriggerEnter2D(Collider2D col) {
		Perform(col.gameObject);
	}
	
	void OnCollisionEnter(Collision col) {
		Perform(col.gameObject);
	}

	void OnCollisionEnter2D(Collision2D col) {
		Perform(col.gameObject);
	}
	
	void Perform(GameObject overlapper) {
		// Layer 8 passes only if mask bit 256 is set.
		if ((this.layerMask.value & 1 << overlapper.layer) > 0) {
			BroadcastEvent.broadcast(this.eventToBroadcast);
			if (this.destroySelf) {
				Destroy(this.gameObject);
			}
		}	
	}
}
