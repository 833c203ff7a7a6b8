/*
 * Each frame sets a uniform scale on every masked collider within distance: scaleAmount inside
 * falloffStart, fading to 1 at the outer edge.
 */
using UnityEngine;

public class ScaleNearbyObjects : MonoBehaviour {
	public float scaleAmount = 2;
	public float distance = 10;
	public float falloffStart = 3;
	public LayerMask layerMask = -1;
	
	private Transform tf;

	// Use this for initialization
	void Start () {
		this.tf = this.transform;
	}
	
	// Update is called once per frame
	void Update () {
		Collider[] nearby = Physics.OverlapSphere(this.tf.position, this.distance, this.layerMask);
		foreach (Collider col in nearby) {
			// With 3 and 10, a centre 6.5 away gives 1 − 3.5/7 = 0.5, so scale 1.5 when
			// scaleAmount is 2; objects that leave keep their last scale.
			col.transform.localScale = Mathf.Lerp(1.0f, this.scaleAmount, Mathf.Clamp01(1.0f - ((col.transform.position - this.tf.position).magnitude - this.falloffStart) / (this.distance - this.falloffStart))) * Vector3.one;
		}
	}
	
	void OnDrawGizmos() {
		Gizmos.DrawWireSphere(transform.position, this.distance);
		Gizmos.DrawWireSphere(transform.position, this.falloffStart);
	}
}
