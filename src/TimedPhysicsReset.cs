/*
 * Records this object's starting position, rotation and scale. Every duration seconds, or only
 * once if repeat is off, it puts them back and zeroes the velocities of the first Rigidbody found
 * on the object or its children.
 */
using UnityEngine;

/// <summary>
/// TimedPhysicsReset resets an object's transform and rigidbody velocity to its starting state after duration seconds (optionally repeating)
/// </summary>
public class TimedPhysicsReset : MonoBehaviour {
	float durationRemaining;
	public float duration = 5;
	public bool repeat = true;
	public bool active = true;
	
	Rigidbody body;
	Transform tf;
	Vector3 initialPos;
	Quaternion initialRot;
	Vector3 initialScale;
	
	public void Start () {
		tf = transform;
		body = GetComponentInChildren<Rigidbody>();
		initialPos = tf.position;
		initialRot = transform.rotation;
		initialScale = tf.localScale;
		durationRemaining = duration;
		active = true;
	}
	
	void Update () {
		if(active) {
			durationRemaining -= Time.deltaTime;
			if(durationRemaining <= 0) {
				resetStuff();
				if(repeat) {
					// Adding instead of assigning keeps the period fixed; e.g. an overshoot to
					// -0.03 with duration 5 leaves 4.97.
					durationRemaining += duration;
				} else {
					active = false;
				}
			}
		}
	}
	
	void resetStuff() {
		body.velocity = Vector3.zero;
		body.angularVelocity = Vector3.zero;
		tf.position = initialPos;
		tf.rotation = initialRot;
		tf.localScale = initialScale;
	}
}
