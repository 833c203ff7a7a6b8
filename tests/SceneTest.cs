/*
 * What the tests share: they run one at a time, each builds its scene on the engine stand-in, and each
 * ends by quitting the engine and clearing the static registries, so that no scene state is left behind.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable {
	public void Dispose() {
		Engine.Quit();
		BroadcastEvent.broadcastHandlers = null;
		TimeWiggler.instance = null;
		StatCollection.collections.Clear();
		SimplePath.storedPaths.Clear();
		TrackedGameObject.trackedObjects.Clear();
	}

	/// <summary>
	/// A component on a new object, its fields set before it wakes, as when a scene loads
	/// </summary>
	protected static T Load<T>(Action<T> setup) where T : Component, new() {
		var obj = new GameObject(typeof(T).Name);
		obj.SetActive(false);
		T component = obj.AddComponent<T>();
		setup(component);
		obj.SetActive(true);
		return component;
	}

	protected static void Steps(int frames, float seconds = 0.02f) {
		for (int i = 0; i < frames; i++) {
			Engine.Step(seconds);
		}
	}
}
