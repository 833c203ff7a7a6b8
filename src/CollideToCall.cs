/*
 * Counts 3D collisions with objects on masked layers and, once the count reaches minCollisions,
 * calls the Callable with the call string and rootObj or this object as sender.
 */
using UnityEngine;

public class CollideToCall : MonoBehaviour {
	public int minCollisions;
	public Callable callable;
	public string callString;
	public bool onlyCallOnce = true;
	public GameObject rootObj;
	public LayerMask layerMask = -1;
	
	private int totalCollisions = 0;
	private bool didCall = false;
	
	public void OnCollisionEnter(Collision col)
	{
		// Layer 8 tests bit 256; the default mask -1 has every bit set, so all layers pass.
		if ((this.layerMask.value & 1 << col.gameObject.layer) > 0) {
			totalCollisions++;
			if (totalCollisions >= minCollisions) {
				// With onlyCallOnce set the first call blocks the rest; otherwise each later
				// collision calls again.
				if (!this.didCall || !this.onlyCallOnce) {
					GameObject passObj = rootObj;
					if (passObj == null) {
						passObj = this.gameObject;
					}
					this.callable.Call(this.callString, passObj);
					didCall = true;
				}
			}
		}
	}
}
