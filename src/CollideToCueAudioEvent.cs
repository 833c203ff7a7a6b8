/*
 * Plays an AudioEvent on each 3D collision harder than minVelocity, with volume scaled by impact
 * speed; Start first finds or adds the AudioSource the events play through.
 */
using UnityEngine;

public class CollideToCueAudioEvent : MonoBehaviour {
	public AudioSource audioSource;
	public AudioEvent audioEvent;
	
	[Tooltip("the velocity required to play at all")]
	public float minVelocity = 2;
	[Tooltip("the minimum velocity required to play at max volume")]
	public float maxVelocity = 50;
	
	public float maxVolume = 1;
	public float minVolume;

	// Called just before first frame update
	void Start () {
		if (this.audioSource == null) {
			this.audioSource = GetComponent<AudioSource>();
		}
		if (this.audioSource == null) {
			this.audioSource = this.gameObject.AddComponent<AudioSource>();
			this.audioSource.playOnAwake = false;
			this.audioSource.spatialBlend = 1;
		}
	}
	
	// Called on collision
	void OnCollisionEnter(Collision collision) {
		var relVel = collision.relativeVelocity.magnitude;
		if (relVel > this.minVelocity) {
			// Speed maps linearly between the two thresholds and clamps: with 2 and 50, an impact
			// of 26 gives 0.5, a midway volume, and 60 gives full volume.
			var velT01 = Mathf.Clamp01((relVel - this.minVelocity) / (this.maxVelocity - this.minVelocity));
			this.audioSource.volume = Mathf.Lerp(this.minVolume, this.maxVolume, velT01);
			// Volume is set first because CueFor only picks the clip and pitch before playing.
			this.audioEvent.CueFor(this.audioSource);
		}
	}
}
