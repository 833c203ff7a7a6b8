/*
 * Asset that plays a random clip at a jittered pitch on whatever AudioSource the caller supplies.
 */
using UnityEngine;
using System;

[CreateAssetMenu(menuName = "AudioEvent")]
public class AudioEvent : ScriptableObject {
	public AudioClip[] audioClips;
	public float pitchVariation;
	public float defaultPitch = 1f;

	public virtual void CueFor(AudioSource source) {
		source.clip = audioClips[UnityEngine.Random.Range(0, audioClips.Length)];
		// Pitch lands within defaultPitch ± half the variation, so 1 and 0.2 give 0.9 to 1.1.
		source.pitch = defaultPitch + UnityEngine.Random.Range(pitchVariation * -0.5f, pitchVariation * 0.5f);
		source.Play();
	}
}
