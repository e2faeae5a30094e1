// Stand-in for the Unity engine (not rebuilt): rigidbodies without gravity of their own, box colliders
// whose size the scene sets, trigger messages when a rigidbody's box starts to overlap another, and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Rigidbody : Component {
		public Vector3 velocity;
		public float drag;
		bool kinematic;
		public float mass = 1;
		internal Vector3 force;

		// A kinematic body is moved by the scripts; it keeps no velocity of its own.
		public bool isKinematic {
			get { return kinematic; }
			set {
				kinematic = value;
				if (value) velocity = Vector3.zero;
			}
		}

		// Like Unity, a body that is not simulated takes no force.
		public void AddForce(Vector3 f) {
			if (gameObject.activeInHierarchy) force += f;
		}
	}

	public class Collider : Component {
		// The box, in world units, centred on the object; only a BoxCollider lets the scripts set it.
		internal Vector3 box = Vector3.one;

		internal Vector3 Min { get { return transform.position - box * 0.5f; } }
		internal Vector3 Max { get { return transform.position + box * 0.5f; } }

		internal bool Overlaps(Collider o) {
			Vector3 a0 = Min, a1 = Max, b0 = o.Min, b1 = o.Max;
			return a0.x < b1.x && b0.x < a1.x && a0.y < b1.y && b0.y < a1.y && a0.z < b1.z && b0.z < a1.z;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 size { get { return box; } set { box = value; } }
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Vector2 textureCoord;
	}

	public static class Physics {
		static HashSet<string> touching = new HashSet<string>();

		internal static void Reset() { touching.Clear(); }

		static IEnumerable<T> Active<T>() where T : Component {
			return Object.FindObjectsOfType(typeof(T)).Cast<T>();
		}

		// One fixed step: moves the rigidbodies, then sends OnTriggerEnter to both sides of each new overlap.
		internal static void Step(float dt) {
			foreach (Rigidbody rb in Active<Rigidbody>()) {
				if (!rb.isKinematic) {
					rb.velocity += rb.force * (dt / rb.mass);
					rb.velocity *= Mathf.Clamp01(1 - rb.drag * dt);
					rb.transform.position += rb.velocity * dt;
				}
				rb.force = Vector3.zero;
			}
			Collider[] colliders = Active<Collider>().ToArray();
			var now = new HashSet<string>();
			var enters = new List<Collider[]>();
			foreach (Collider a in colliders) {
				if (a.rigidbody == null) continue;
				foreach (Collider b in colliders) {
					if (b.gameObject == a.gameObject || !a.Overlaps(b)) continue;
					int x = Math.Min(a.GetInstanceID(), b.GetInstanceID()), y = Math.Max(a.GetInstanceID(), b.GetInstanceID());
					if (!now.Add(x + "/" + y)) continue;
					// OnTriggerEnter goes to every new overlap here; Unity sends it only when one
					// of the colliders is a trigger.
					if (!touching.Contains(x + "/" + y)) enters.Add(new[] { a, b });
				}
			}
			touching = now;
			foreach (Collider[] pair in enters) {
				Send(pair[0], pair[1]);
				Send(pair[1], pair[0]);
			}
		}

		static void Send(Collider to, Collider other) {
			if (!to.gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy) return;
			foreach (Component c in to.gameObject.components.ToArray()) {
				if (c is MonoBehaviour) Engine.Call((MonoBehaviour)c, "OnTriggerEnter", other);
			}
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) {
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = distance;
			foreach (Collider c in Active<Collider>()) {
				// A ray starting inside a box hits it at distance 0 here; Unity skips colliders
				// the ray starts inside.
				float near = 0, far = best;
				Vector3 min = c.Min, max = c.Max;
				float[] o = { origin.x, origin.y, origin.z }, dir = { d.x, d.y, d.z }, lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
				bool missed = false;
				for (int i = 0; i < 3 && !missed; i++) {
					if (Math.Abs(dir[i]) < 1e-6f) {
						missed = o[i] < lo[i] || o[i] > hi[i];
						continue;
					}
					float t1 = (lo[i] - o[i]) / dir[i], t2 = (hi[i] - o[i]) / dir[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
					missed = near > far;
				}
				if (missed || hit.collider != null && near >= best) continue;
				best = near;
				hit.collider = c;
				hit.distance = near;
				hit.point = origin + d * near;
				hit.textureCoord = new Vector2((hit.point.x - min.x) / c.box.x, (hit.point.y - min.y) / c.box.y);
			}
			return hit.collider != null;
		}
	}
}
