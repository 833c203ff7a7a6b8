/*
 * Pulses the target's scale as a multiple of its starting scale along a sine wave between
 * minMultiplier and maxMultiplier; with offsetOnStart, time counts from Start.
 */
using UnityEngine;

public class ScaleOscillator : MonoBehaviour {
	public float frequency = 1;
	public float minMultiplier;
	public float maxMultiplier = 1.25f;
	public float phase;
	public float timeOffset;
	public bool offsetOnStart = true;
	
	private Vector3 initialScale;
	public Transform targetTransform;


	void Start () {
		if (targetTransform == null) {
			this.targetTransform = transform;
		}
		this.initialScale = this.targetTransform.localScale;
		
		if (this.offsetOnStart) {
			this.timeOffset = Time.time;
		}
		
		// set the minimum value before the first update
		this.applyScaleForTime(0f);
	}
	
	void Update () {
		this.applyScaleForTime(Time.time - this.timeOffset);
	}
	
	public void applyScaleForTime (float time) {
		// Frequency is in radians per second, so 1 repeats about every 6.28 s; phase is divided by
		// π/2 before adding, and time 0 with phase 0 gives t01 0.5, the midpoint.
		float t01 = Mathf.Sin(time * this.frequency + (this.phase / (Mathf.PI / 2))) * 0.5f + 0.5f;
		this.targetTransform.localScale = this.initialScale * Mathf.Lerp(this.minMultiplier, this.maxMultiplier, t01);
	}
}
