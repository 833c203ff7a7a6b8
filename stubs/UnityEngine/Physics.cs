/*
 * Stand-in for the Unity engine's physics and camera: nothing is simulated. Each collider is the
 * axis-aligned box of its object's position and scale; queries look at the colliders of active
 * objects. The host delivers collisions and triggers with GameObject.SendMessage.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Collider : Component {
		internal Bounds box {
			get {
				Vector3 scale = this.transform.lossyScale;
				return new Bounds(this.transform.position, new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z)));
			}
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			Bounds box = this.box;
			float near = 0;
			float far = maxDistance;
			for (int axis = 0; axis < 3; axis++) {
				float origin = ray.origin[axis];
				float direction = ray.direction[axis];
				if (direction == 0) {
					if (origin < box.min[axis] || origin > box.max[axis]) {
						return false;
					}
				} else {
					float t1 = (box.min[axis] - origin) / direction;
					float t2 = (box.max[axis] - origin) / direction;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
			}
			if (near > far) {
				return false;
			}
			hitInfo.point = ray.origin + ray.direction * near;
			return true;
		}
	}

	public class Collider2D : Component {
	}

	public struct ContactPoint {
		public Vector3 point { get; set; }
	}

	/// <summary>
	/// What the host hands to OnCollisionEnter
	/// </summary>
	public class Collision {
		public GameObject gameObject { get; set; }
		public Vector3 relativeVelocity { get; set; }
		public ContactPoint[] contacts { get; set; }
	}

	public class Collision2D {
		public GameObject gameObject { get; set; }
	}

	/// <summary>
	/// A body of mass 1 that is not moved: a force or torque acts on its velocity for one physics step
	/// </summary>
	public class Rigidbody : Component {
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool freezeRotation { get; set; }

		public void AddForce(Vector3 force) { this.velocity += force * Time.fixedDeltaTime; }
		public void AddTorque(Vector3 torque) { this.angularVelocity += torque * Time.fixedDeltaTime; }
	}

	public struct Ray {
		public Vector3 origin { get; }
		public Vector3 direction { get; }

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit {
		public Vector3 point { get; internal set; }
	}

	public static class Physics {
		public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask) {
			Vector3 min = center - halfExtents;
			Vector3 max = center + halfExtents;
			return Colliders(layerMask).Where(c => {
				Bounds box = c.box;
				return Enumerable.Range(0, 3).All(axis => box.min[axis] <= max[axis] && min[axis] <= box.max[axis]);
			}).ToArray();
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) {
			return Colliders(layerMask).Where(c => (Closest(c.box, position) - position).magnitude <= radius).ToArray();
		}

		static IEnumerable<Collider> Colliders(int layerMask) {
			return Engine.Live().OfType<Collider>().Where(c => (layerMask & 1 << c.gameObject.layer) != 0);
		}

		static Vector3 Closest(Bounds box, Vector3 point) {
			return new Vector3(Mathf.Clamp(point.x, box.min.x, box.max.x), Mathf.Clamp(point.y, box.min.y, box.max.y), Mathf.Clamp(point.z, box.min.z, box.max.z));
		}
	}

	/// <summary>
	/// A camera with a fixed screen of 800 x 600 pixels and a vertical field of view of 60 degrees
	/// </summary>
	public class Camera : Component {
		const float pixelWidth = 800;
		const float pixelHeight = 600;
		const double fieldOfView = 60;

		public static Camera main { get { return Engine.Live().OfType<Camera>().FirstOrDefault(); } }

		public Ray ScreenPointToRay(Vector3 pos) {
			float unitsPerPixel = (float)Math.Tan(fieldOfView * Math.PI / 360) / (pixelHeight / 2);
			Vector3 local = new Vector3((pos.x - pixelWidth / 2) * unitsPerPixel, (pos.y - pixelHeight / 2) * unitsPerPixel, 1);
			return new Ray(this.transform.position, this.transform.rotation * local);
		}
	}
}
