/*
 * Every frame destroys the object of each collider on the filter layers that overlaps a box offset
 * from this object's position.
 */
using UnityEngine;

public class EraserZone3D : MonoBehaviour {
	public LayerMask filter;

	
	public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// The box ignores this object's rotation and scale; OverlapBox takes half-sizes, hence
		// extents, while the gizmo draws the full size.
		Collider[] overlaps = Physics.OverlapBox(this.bounds.center + this.transform.position, this.bounds.extents, Quaternion.identity, filter);
		foreach (Collider bad in overlaps) {
			Destroy(bad.gameObject);
		}
	}
	
	void OnDrawGizmos() {
		var oldColor = Gizmos.color;
		Gizmos.color = Color.red;
		Gizmos.DrawWireCube(this.bounds.center + this.transform.position, this.bounds.size);
		Gizmos.color = oldColor;
	}
}
