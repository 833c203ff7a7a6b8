/*
 * Stand-in for the Unity engine's player loop, for the host that runs the components (the example or
 * a test): it steps frames and quits, and does the engine's part of running components: messages by
 * name, Instantiate's cloning and Destroy at the end of the frame. Rendering and physics are not run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
		static GameObject prefabHolder;

		/// <summary>
		/// An object to clone from: kept under an inactive holder, so it gets no messages itself
		/// </summary>
		public static GameObject CreatePrefab(string name) {
			if (prefabHolder == null) {
				prefabHolder = new GameObject("Prefabs");
				prefabHolder.SetActive(false);
			}
			var prefab = new GameObject(name);
			prefab.transform.parent = prefabHolder.transform;
			return prefab;
		}

		/// <summary>
		/// The active objects of that name, for the host to look at
		/// </summary>
		public static GameObject[] FindAll(string name) {
			return Live().OfType<Transform>().Select(t => t.gameObject).Where(obj => obj.name == name).ToArray();
		}

		/// <summary>
		/// One frame: what the host passed to Destroy before it goes first; time advances, Start runs
		/// for components not yet started, Update for all, then the frame's input is released and what
		/// was passed to Destroy goes
		/// </summary>
		public static void Step(float seconds) {
			DestroyPending();
			Time.unscaledDeltaTime = seconds;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			List<Component> live = Live();
			foreach (Component component in live) {
				if (!component.started && Runs(component)) {
					component.started = true;
					Send(component, "Start");
				}
			}
			foreach (Component component in live) {
				if (component.started && Runs(component)) {
					Send(component, "Update");
				}
			}
			Input.EndFrame();
			DestroyPending();
		}

		/// <summary>
		/// Quits: OnApplicationQuit, then everything is destroyed and the engine starts afresh
		/// </summary>
		public static void Quit() {
			foreach (Component component in Live()) {
				Send(component, "OnApplicationQuit");
			}
			destroyQueue.AddRange(roots);
			DestroyPending();
			roots.Clear();
			prefabHolder = null;
			Input.EndFrame();
			Time.time = 0;
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			Input.mousePosition = Vector3.zero;
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
		}

		/// <summary>
		/// The components of the objects active in the hierarchy, in hierarchy order
		/// </summary>
		internal static List<Component> Live() {
			var live = new List<Component>();
			foreach (GameObject root in roots.ToArray()) {
				AddLive(root, live);
			}
			return live;
		}

		static void AddLive(GameObject obj, List<Component> live) {
			if (obj.activeSelf) {
				live.AddRange(obj.components);
				foreach (Transform child in obj.transform) {
					AddLive(child.gameObject, live);
				}
			}
		}

		static bool Runs(Component component) { return !component.destroyed && component.gameObject.activeInHierarchy; }

		internal static void Send(Component component, string message, object value = null) {
			MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) {
				return;
			}
			try {
				method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				// As in the engine, an exception in a message is logged and the frame goes on.
				Console.Error.WriteLine(e.InnerException);
			}
		}

		internal static void Wake(Component component) {
			if (!component.awoken) {
				component.awoken = true;
				Send(component, "Awake");
			}
			Send(component, "OnEnable");
		}

		internal static void ActiveChanged(GameObject obj, bool wasActive) {
			if (!wasActive && obj.activeInHierarchy) {
				Enable(obj);
			} else if (wasActive && !obj.activeInHierarchy) {
				Disable(obj);
			}
		}

		// Enable and Disable take an object that has just become active or inactive in the hierarchy.
		static void Enable(GameObject obj) {
			foreach (Component component in obj.components.ToArray()) {
				Wake(component);
			}
			foreach (Transform child in obj.transform) {
				if (child.gameObject.activeSelf) {
					Enable(child.gameObject);
				}
			}
		}

		static void Disable(GameObject obj) {
			foreach (Component component in obj.components.ToArray()) {
				if (component.awoken) {
					Send(component, "OnDisable");
				}
			}
			foreach (Transform child in obj.transform) {
				if (child.gameObject.activeSelf) {
					Disable(child.gameObject);
				}
			}
		}

		static void DestroyPending() {
			while (destroyQueue.Count > 0) {
				GameObject obj = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (obj) {
					if (obj.activeInHierarchy) {
						Disable(obj);
					}
					Transform parent = obj.transform.parent;
					Kill(obj);
					if (parent == null) {
						roots.Remove(obj);
					} else {
						parent.children.Remove(obj.transform);
					}
				}
			}
		}

		static void Kill(GameObject obj) {
			foreach (Transform child in obj.transform) {
				Kill(child.gameObject);
			}
			foreach (Component component in obj.components.ToArray()) {
				if (component.awoken) {
					Send(component, "OnDestroy");
				}
				component.destroyed = true;
			}
			obj.destroyed = true;
		}

		/// <summary>
		/// Instantiate's clone: at the scene root, where the original stands, with copies of its
		/// components and children; references into the cloned hierarchy point at the copies
		/// </summary>
		internal static GameObject Clone(GameObject original) {
			var copies = new Dictionary<Object, Object>();
			GameObject clone = Copy(original, copies);
			clone.name += "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in copies) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					CopyFields(pair.Key, pair.Value, copies);
				}
			}
			clone.transform.position = original.transform.position;
			clone.transform.rotation = original.transform.rotation;
			if (clone.activeInHierarchy) {
				Enable(clone);
			}
			return clone;
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> copies) {
			var copy = new GameObject(original.name) { layer = original.layer, activeSelf = original.activeSelf };
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach (Component component in original.components.Skip(1)) {
				var componentCopy = (Component)Activator.CreateInstance(component.GetType());
				componentCopy.gameObject = copy;
				copy.components.Add(componentCopy);
				copies[component] = componentCopy;
			}
			foreach (Transform child in original.transform) {
				Copy(child.gameObject, copies).transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		// The engine copies a script's public fields and all of its own components' state; delegates are not copied.
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies) {
			for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType) {
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if ((field.IsPublic || type.Assembly == typeof(Engine).Assembly) && !typeof(Delegate).IsAssignableFrom(field.FieldType)) {
						field.SetValue(to, Remap(field.GetValue(from), copies));
					}
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> copies) {
			if (value is Object obj && copies.TryGetValue(obj, out Object copy)) {
				return copy;
			}
			if (value is Array array) {
				var arrayCopy = (Array)array.Clone();
				for (int i = 0; i < array.Length; i++) {
					arrayCopy.SetValue(Remap(array.GetValue(i), copies), i);
				}
				return arrayCopy;
			}
			if (value is IList list) {
				var listCopy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) {
					listCopy.Add(Remap(item, copies));
				}
				return listCopy;
			}
			return value;
		}
	}
}
