/*
 * Damped spring that each frame pulls rootTransform toward targetTransform on the chosen axes,
 * keeping root's own coordinate on the others.
 */
using UnityEngine;

public class Follower : MonoBehaviour {
	public Transform rootTransform;
	public Transform targetTransform;

	public bool followX = true;
	public bool followY = true;
	public bool followZ = true;
	
	public float springStiffness = 0.0001f;
	public float velocityLossRate = 0.5f;
	public float sleepThreshold = 0.01f;
	
	private Vector3 velocity = Vector3.zero;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		Vector3 targetPos = rootTransform.position;
		if (followX) {
			targetPos.x = targetTransform.position.x;
		} 
		if (followY) {
			targetPos.y = targetTransform.position.y;
		} 
		if (followZ) {
			targetPos.z = targetTransform.position.z;
		} 
		// Pull grows with distance: 10 units at stiffness 0.0001 and 0.016 s adds 0.000016 to
		// velocity.
		Vector3 acceleration = (targetPos - rootTransform.position) * springStiffness * Time.deltaTime;
		// Velocity loses rate × dt each frame, about 0.8% at 0.5 and 60 fps, and is added to
		// position as a per-frame step.
		velocity -= velocity * velocityLossRate * Time.deltaTime;
		velocity += acceleration;
		rootTransform.position += velocity;
		
		// Below the threshold the motion stops, ending a long slow creep.
		if (velocity.magnitude <= sleepThreshold) {
			velocity = Vector3.zero;
		}
	}
}
