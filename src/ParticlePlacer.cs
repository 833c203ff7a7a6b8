/*
 * Places a fixed set of particles at given positions instead of emitting them; Start prepares the
 * ParticleSystem, then fills it with a demonstration sphere.
 */
using UnityEngine;

public class ParticlePlacer : MonoBehaviour {
	private ParticleSystem pSystem;
	ParticleSystem.Particle[] particles;
	int totalParticles;

	void Start() {
		init();
		demonstrate();
	}

	private void init() {
		pSystem = this.gameObject.GetComponent<ParticleSystem>();
		// Only a newly added system gets emission off and simulation speed 0, so placed particles
		// are neither joined by emitted ones nor simulated onward; an existing system keeps its
		// settings.
		if (pSystem == null) {
			pSystem = this.gameObject.AddComponent<ParticleSystem>();
			var emission = pSystem.emission;
			emission.enabled = false;
			var main = pSystem.main;
			main.simulationSpeed = 0;
		}
	}

	private void placeParticles(Vector3[] positions, Vector3 offset, float scale, Color32 color) {
		totalParticles = positions.Length;
		particles = new ParticleSystem.Particle[totalParticles];
		for (int i = 0; i < this.totalParticles; i++) {
			particles[i].position = positions[i] + offset;
			particles[i].startColor = color;
			particles[i].startSize = scale;
		}
		// SetParticles replaces the system's live particles with this array.
		pSystem.SetParticles(particles, totalParticles);
	}
	
	private void demonstrate() {
		var positions = new System.Collections.Generic.List<Vector3>();
		for (int i = 0; i < 1000; i++) {
			positions.Add(Random.onUnitSphere * 5);
		}
		// 1000 points on a radius-5 sphere around this object, size 0.2, blue.
		placeParticles(positions.ToArray(), transform.position, 0.2f, Color.blue);
	}
}
