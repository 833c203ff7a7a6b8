/*
 * Stand-in for the Unity engine's sound, particles, drawing, logging, UI text and editor attributes.
 * Nothing is heard or drawn: AudioSource, ParticleSystem and Text keep their state; Gizmos and
 * Debug.DrawRay draw nothing; Debug's logs go to the console.
 */
using System;
using System.Linq;

namespace UnityEngine {
	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public AudioClip clip { get; set; }
		public float pitch { get; set; } = 1;
		public float volume { get; set; } = 1;
		public bool playOnAwake { get; set; } = true;
		public float spatialBlend { get; set; }
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Playing only sets the flag, and the flag stays true from then on, even with no clip. In
		/// Unity, isPlaying turns false when the clip ends and stays false when there is no clip to
		/// play.
		/// </summary>
		public void Play() { this.isPlaying = true; }
	}

	public class ParticleSystem : Component {
		bool emissionEnabled = true;
		float simulationSpeed = 1;
		Particle[] particles = new Particle[0];

		public EmissionModule emission { get { return new EmissionModule { system = this }; } }
		public MainModule main { get { return new MainModule { system = this }; } }

		public void SetParticles(Particle[] particles, int size) { this.particles = particles.Take(size).ToArray(); }
		public int GetParticles(Particle[] particles) {
			int count = Math.Min(particles.Length, this.particles.Length);
			Array.Copy(this.particles, particles, count);
			return count;
		}

		public struct EmissionModule {
			internal ParticleSystem system;

			public bool enabled {
				get { return this.system.emissionEnabled; }
				set { this.system.emissionEnabled = value; }
			}
		}

		public struct MainModule {
			internal ParticleSystem system;

			public float simulationSpeed {
				get { return this.system.simulationSpeed; }
				set { this.system.simulationSpeed = value; }
			}
		}

		public struct Particle {
			public Vector3 position { get; set; }
			public Color32 startColor { get; set; }
			public float startSize { get; set; }
		}
	}

	public static class Gizmos {
		public static Color color { get; set; }

		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public static class Debug {
		public static void LogFormat(string format, params object[] args) { Console.WriteLine(format, args); }
		public static void LogWarningFormat(string format, params object[] args) { Console.WriteLine(format, args); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public class TooltipAttribute : Attribute {
		public TooltipAttribute(string tooltip) { }
	}

	public class CreateAssetMenuAttribute : Attribute {
		public string menuName { get; set; }
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text { get; set; }
	}
}

namespace UnityEngine.Audio {
	/// <summary>
	/// Nothing here uses a mixer; it stands so that the namespace exists
	/// </summary>
	public class AudioMixer : Object {
	}
}
