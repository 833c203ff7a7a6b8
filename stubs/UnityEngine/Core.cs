/*
 * Stand-in for the Unity engine's object model: Object, ScriptableObject, Component, MonoBehaviour,
 * GameObject and Transform, with the members the components call. Destroyed objects equal null and
 * test false; activating, deactivating, adding and reparenting send the engine's messages through Engine.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;

		public string name { get; set; }

		public static implicit operator bool(Object obj) { return !IsNull(obj); }
		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) {
				return IsNull(a) && IsNull(b);
			}
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		static bool IsNull(Object obj) { return ReferenceEquals(obj, null) || obj.destroyed; }

		/// <summary>
		/// Only a GameObject can be cloned here: any other Object, such as a component, fails the
		/// cast with an InvalidCastException. In Unity, instantiating a component clones its whole
		/// GameObject and returns the copy of that component.
		/// </summary>
		public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		/// <summary>
		/// Only a GameObject can be queued here: a component fails the cast with an
		/// InvalidCastException. In Unity, destroying a component removes just that component.
		/// </summary>
		public static void Destroy(Object obj) { Engine.destroyQueue.Add((GameObject)obj); }
		// No scene is ever unloaded here, so every object already survives.
		public static void DontDestroyOnLoad(Object target) { }
	}

	public class ScriptableObject : Object {
	}

	public class Component : Object {
		internal bool awoken;
		internal bool started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return this.gameObject.transform; } }

		public T GetComponent<T>() { return this.gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return this.gameObject.components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>() {
			T found = this.GetComponent<T>();
			foreach (Transform child in this.transform) {
				if (found == null && child.gameObject.activeInHierarchy) {
					found = child.GetComponentInChildren<T>();
				}
			}
			return found;
		}
	}

	public class MonoBehaviour : Component {
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();

		public Transform transform { get; }
		public int layer { get; set; }
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy {
			get { return this.activeSelf && !this.destroyed && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject(string name) {
			this.name = name;
			this.transform = new Transform { gameObject = this };
			this.components.Add(this.transform);
			Engine.roots.Add(this);
		}

		public void SetActive(bool value) {
			bool wasActive = this.activeInHierarchy;
			this.activeSelf = value;
			Engine.ActiveChanged(this, wasActive);
		}

		public T GetComponent<T>() { return this.components.OfType<T>().FirstOrDefault(); }

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			this.components.Add(component);
			if (this.activeInHierarchy) {
				Engine.Wake(component);
			}
			return component;
		}

		/// <summary>
		/// A method name that no component has is passed over silently. Unity, by default, logs an
		/// error when a SendMessage finds no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (Component component in this.components.ToArray()) {
				Engine.Send(component, methodName, value);
			}
		}
	}

	public class Transform : Component, IEnumerable {
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;

		public Vector3 localScale { get; set; } = Vector3.one;
		public Vector3 lossyScale {
			get { return this.parent == null ? this.localScale : Vector3.Scale(this.parent.lossyScale, this.localScale); }
		}
		public Vector3 position {
			get { return this.parent == null ? this.localPosition : this.parent.rotation * Vector3.Scale(this.parent.lossyScale, this.localPosition) + this.parent.position; }
			set { this.localPosition = this.parent == null ? value : Divide(Quaternion.Inverse(this.parent.rotation) * (value - this.parent.position), this.parent.lossyScale); }
		}
		public Quaternion rotation {
			get { return this.parent == null ? this.localRotation : this.parent.rotation * this.localRotation; }
			set { this.localRotation = this.parent == null ? value : Quaternion.Inverse(this.parent.rotation) * value; }
		}
		public Vector3 localEulerAngles {
			get { return this.localRotation.eulerAngles; }
			set { this.localRotation = Quaternion.Euler(value); }
		}
		public Transform parent {
			get { return this.parentTransform; }
			set { this.SetParent(value, true); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays) {
			Vector3 oldPosition = this.position;
			Quaternion oldRotation = this.rotation;
			Vector3 oldScale = this.lossyScale;
			bool wasActive = this.gameObject.activeInHierarchy;
			if (this.parentTransform == null) {
				Engine.roots.Remove(this.gameObject);
			} else {
				this.parentTransform.children.Remove(this);
			}
			this.parentTransform = newParent;
			if (newParent == null) {
				Engine.roots.Add(this.gameObject);
			} else {
				newParent.children.Add(this);
			}
			if (worldPositionStays) {
				this.position = oldPosition;
				this.rotation = oldRotation;
				this.localScale = newParent == null ? oldScale : Divide(oldScale, newParent.lossyScale);
			}
			Engine.ActiveChanged(this.gameObject, wasActive);
		}

		public void Rotate(Vector3 eulers) { this.localRotation = this.localRotation * Quaternion.Euler(eulers); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { this.Rotate(new Vector3(xAngle, yAngle, zAngle)); }

		// The children, as the engine lists them; a copy, so the hierarchy may change while it is walked.
		public IEnumerator GetEnumerator() { return this.children.ToArray().GetEnumerator(); }

		static Vector3 Divide(Vector3 a, Vector3 b) { return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z); }
	}
}
