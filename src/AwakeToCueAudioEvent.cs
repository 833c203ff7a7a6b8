/*
 * On Awake, finds or adds an AudioSource on this object and cues the AudioEvent through it at
 * once; a source it has to add is fully 3D and not auto-playing.
 */
using UnityEngine;

public class AwakeToCueAudioEvent : MonoBehaviour {
	public AudioSource audioSource;
	public AudioEvent audioEvent;
	
	void Awake() {
		if (this.audioSource == null) {
			this.audioSource = GetComponent<AudioSource>();
		}
		if (this.audioSource == null) {
			this.audioSource = this.gameObject.AddComponent<AudioSource>();
			this.audioSource.playOnAwake = false;
			this.audioSource.spatialBlend = 1;
		}
		this.audioEvent.CueFor(this.audioSource);
	}
}
