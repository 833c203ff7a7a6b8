/*
 * Checks audio cueing from an AudioEvent and the speed-to-volume ramp of the collision-driven
 * audio components. It also checks two scene builders: the particle sphere and the hue cube.
 * Collisions are sent as OnCollisionEnter messages that carry only a relative velocity.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MediaTests : SceneTest {
	readonly AudioEvent bounce = new AudioEvent {
		audioClips = new[] { new AudioClip { name = "a" }, new AudioClip { name = "b" }, new AudioClip { name = "c" } },
		pitchVariation = 0.4f,
	};

	[Fact]
	public void AudioEventPlaysARandomClipAtAVariedPitch() {
		var source = new GameObject("Speaker").AddComponent<AudioSource>();
		var clips = new System.Collections.Generic.HashSet<AudioClip>();
		// The clip is picked at random from three. The chance that 50 cues never pick some clip is
		// about 3 × (2/3)^50, near 5 in a billion.
		for (int i = 0; i < 50; i++) {
			this.bounce.CueFor(source);
			clips.Add(source.clip);
			// A pitch variation of 0.4 keeps the pitch within 1 ± 0.2.
			Assert.InRange(source.pitch, 0.8f, 1.2f);
		}
		Assert.True(source.isPlaying);
		Assert.Equal(3, clips.Count);
	}

	[Fact]
	public void AwakeToCueAudioEventAddsA3DSourceNotPlayingOnAwakeAndCues() {
		// Load sets audioEvent before the component wakes, as a scene load would.
		AwakeToCueAudioEvent cue = Load<AwakeToCueAudioEvent>(c => c.audioEvent = this.bounce);
		AudioSource source = cue.GetComponent<AudioSource>();
		Assert.Same(source, cue.audioSource);
		Assert.Equal(1, source.spatialBlend);
		Assert.False(source.playOnAwake);
		Assert.Contains(source.clip, this.bounce.audioClips);
		Assert.True(source.isPlaying);
	}

	static void Hit(Component component, float speed) {
		// The collision has no gameObject and no contacts, only a vertical relative speed.
		component.gameObject.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = new Vector3(0, speed, 0) });
	}

	CollideToCueAudioEvent BallCueingOnCollision() {
		CollideToCueAudioEvent cue = new GameObject("Ball").AddComponent<CollideToCueAudioEvent>();
		cue.audioEvent = this.bounce;
		cue.minVolume = 0.2f;
		// One frame passes before any hit is sent.
		Steps(1);
		return cue;
	}

	[Fact]
	public void CollideToCueAudioEventCuesAtAVolumeScaledBySpeed() {
		CollideToCueAudioEvent cue = this.BallCueingOnCollision();
		Hit(cue, 26);
		// The assertions fit a linear ramp from 0.2 at speed 2 to 1 at speed 50. Speed 26 is
		// halfway, so the volume is 0.2 + 0.8 × 0.5 = 0.6.
		Assert.Equal(0.6f, cue.audioSource.volume, 4);
		Assert.True(cue.audioSource.isPlaying);
		Assert.NotNull(cue.audioSource.clip);
	}

	[Fact]
	public void CollisionVolumeRunsFromMinJustAboveMinVelocityToMaxPastMaxVelocity() {
		CollideToCueAudioEvent cue = this.BallCueingOnCollision();
		// Speed 1 is below the start of the ramp, so nothing plays.
		Hit(cue, 1);
		Assert.False(cue.audioSource.isPlaying);
		Hit(cue, 2.001f);
		Assert.Equal(0.2f, cue.audioSource.volume, 3);
		// Speed 100 lies past the top of the ramp, so the volume is clamped at 1.
		Hit(cue, 100);
		Assert.Equal(1, cue.audioSource.volume);
	}

	[Fact]
	public void CollideToPlayAudioPlaysItsOwnClipAtAVolumeScaledBySpeed() {
		var clip = new AudioClip();
		CollideToPlayAudio play = new GameObject("Ball").AddComponent<CollideToPlayAudio>();
		play.gameObject.AddComponent<AudioSource>().clip = clip;
		Steps(1);
		Hit(play, 1);
		Assert.False(play.audioSource.isPlaying);
		Hit(play, 26);
		// The same ramp fits here starting from 0, so speed 26 gives 0.5.
		Assert.Equal(0.5f, play.audioSource.volume, 4);
		Assert.True(play.audioSource.isPlaying);
		Assert.Same(clip, play.audioSource.clip);
	}

	[Fact]
	public void ParticlePlacerPlacesAThousandBlueParticlesOnASphereOnAStillSystem() {
		ParticlePlacer placer = new GameObject("Stars").AddComponent<ParticlePlacer>();
		placer.transform.position = new Vector3(1, 2, 3);
		Steps(1);
		ParticleSystem system = placer.GetComponent<ParticleSystem>();
		// The buffer holds twice the expected count, so the returned 1000 is the number of live
		// particles, not the buffer length.
		var particles = new ParticleSystem.Particle[2000];
		Assert.Equal(1000, system.GetParticles(particles));
		Assert.False(system.emission.enabled);
		Assert.Equal(0, system.main.simulationSpeed);
		Assert.All(particles.Take(1000), p => {
			// Every particle lies 5 units from the placer, to 3 decimal places.
			Assert.Equal(5, (p.position - placer.transform.position).magnitude, 3);
			Assert.Equal(0.2f, p.startSize);
			Assert.Equal((0, 0, 255, 255), (p.startColor.r, p.startColor.g, p.startColor.b, p.startColor.a));
		});
	}

	[Fact]
	public void HueCubeGivesEachCornerItsOwnHueEvenlyRoundTheWheel() {
		new GameObject("Hue Cube").AddComponent<ProBuilder2.Examples.HueCube>();
		Steps(1);
		pb_Object cube = Engine.FindAll("Cube").Single().GetComponent<pb_Object>();
		Color[] colors = cube.colors;
		Assert.Equal(8, cube.sharedIndices.Length);
		// There are eight shared index groups, one per corner, and all vertices in a group carry
		// one colour.
		Assert.All(cube.sharedIndices, group => Assert.Single(group.array.Select(i => colors[i]).Distinct()));
		// Each corner's colour is converted to a 0–255 System.Drawing colour so its hue can be
		// read in degrees. Sorted, the eight hues must be 0, 45, … 315, each matched to the
		// nearest whole degree.
		float[] hues = cube.sharedIndices.Select(group => colors[group.array[0]])
			.Select(c => System.Drawing.Color.FromArgb((int)(c.r * 255), (int)(c.g * 255), (int)(c.b * 255)).GetHue()).OrderBy(h => h).ToArray();
		for (int i = 0; i < 8; i++) {
			Assert.Equal(i * 45, hues[i], 0);
		}
	}
}
