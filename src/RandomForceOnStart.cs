/*
 * On Start applies one random force and one random torque to this object's Rigidbody, each axis
 * drawn between its min and max.
 */
using UnityEngine;

public class RandomForceOnStart : MonoBehaviour {
	/// <summary>
	/// Force bounds are Vector2, so they convert with z 0 and the force never has a z part.
	/// </summary>
	public Vector2 forceMin = Vector3.zero;
	public Vector2 forceMax = Vector3.zero;
	public Vector3 torqueMin = Vector3.zero;
	public Vector3 torqueMax = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		Rigidbody rb = this.gameObject.GetComponent<Rigidbody>();
		rb.AddForce(this.randomVec3(this.forceMin, this.forceMax));
		rb.AddTorque(this.randomVec3(this.torqueMin, this.torqueMax));
	}
	
	private Vector3 randomVec3(Vector3 min, Vector3 max) {
		return new Vector3(
			Random.Range(min.x, max.x),
			Random.Range(min.y, max.y),
			Random.Range(min.z, max.z)
		);
	}	
}
