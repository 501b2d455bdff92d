// Stand-in for the Unity engine (not the engine itself): plain physics with no gravity, no collision
// response and no layers. Spheres and axis-aligned boxes; queries hit triggers too.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			direction.Normalize();
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	public class Collision {
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public static class Physics {

		public static bool Raycast (Ray ray, out RaycastHit hit, float maxDistance) {
			return Raycast(ray.origin, ray.direction, out hit, maxDistance);
		}
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit) {
			return Raycast(origin, direction, out hit, float.PositiveInfinity);
		}
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
			hit = default(RaycastHit);
			bool found = false;
			foreach (RaycastHit h in RaycastAll(origin, direction, maxDistance)) {
				if (!found || h.distance < hit.distance) hit = h;
				found = true;
			}
			return found;
		}

		public static RaycastHit[] RaycastAll (Vector3 origin, Vector3 direction) {
			return RaycastAll(origin, direction, float.PositiveInfinity);
		}
		public static RaycastHit[] RaycastAll (Vector3 origin, Vector3 direction, float maxDistance) {
			direction.Normalize();
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Collider c in Colliders()) {
				float d = Entry(c, origin, direction);
				if (d >= 0 && d <= maxDistance) {
					hits.Add(new RaycastHit { point = origin + direction * d, distance = d, collider = c });
				}
			}
			return hits.ToArray();
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius) {
			return Colliders().FindAll(c => Overlap(c, position, radius)).ToArray();
		}

		// Colliders of active scene objects.
		internal static List<Collider> Colliders () {
			List<Collider> all = new List<Collider>();
			foreach (GameObject go in Engine.objects) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) {
					if (c is Collider col) all.Add(col);
				}
			}
			return all;
		}

		// Distance along the ray to where it enters c; -1 for a miss or an origin inside c.
		static float Entry (Collider c, Vector3 o, Vector3 d) {
			Vector3 p = c.transform.position;
			if (c is SphereCollider s) {
				Vector3 m = o - p;
				float b = Vector3.Dot(m, d), cc = Vector3.Dot(m, m) - s.radius * s.radius;
				if (cc <= 0) return -1;
				float disc = b * b - cc;
				if (b > 0 || disc < 0) return -1;
				return -b - (float)Math.Sqrt(disc);
			}
			if (c is BoxCollider box) {
				Vector3 half = box.size / 2;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++) {
					float oi = Get(o, i) - Get(p, i), di = Get(d, i), h = Get(half, i);
					if (Math.Abs(di) < 1e-9f) {
						if (oi < -h || oi > h) return -1;
						continue;
					}
					float t1 = (-h - oi) / di, t2 = (h - oi) / di;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near > far || near <= 0) return -1;
				return near;
			}
			return -1;
		}

		static float Get (Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }

		// Nearest point of c to q.
		static Vector3 Closest (Collider c, Vector3 q) {
			Vector3 p = c.transform.position;
			if (c is BoxCollider box) {
				Vector3 h = box.size / 2;
				return new Vector3(Math.Clamp(q.x, p.x - h.x, p.x + h.x), Math.Clamp(q.y, p.y - h.y, p.y + h.y), Math.Clamp(q.z, p.z - h.z, p.z + h.z));
			}
			Vector3 toQ = q - p;
			float r = ((SphereCollider)c).radius;
			return toQ.magnitude <= r ? q : p + toQ / toQ.magnitude * r;
		}

		static bool Overlap (Collider c, Vector3 centre, float radius) {
			return (Closest(c, centre) - centre).magnitude < radius;
		}

		internal static bool Overlap (Collider a, Collider b) {
			if (a is SphereCollider s) return Overlap(b, a.transform.position, s.radius);
			if (b is SphereCollider t) return Overlap(a, b.transform.position, t.radius);
			Vector3 d = a.transform.position - b.transform.position;
			Vector3 h = (((BoxCollider)a).size + ((BoxCollider)b).size) / 2;
			return Math.Abs(d.x) < h.x && Math.Abs(d.y) < h.y && Math.Abs(d.z) < h.z;
		}

		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		internal static void Reset () { contacts.Clear(); }

		// Moves bodies and agents, then sends the trigger and collision messages.
		internal static void Step (float dt) {
			foreach (GameObject go in Engine.objects.ToArray()) {
				if (!go.activeInHierarchy) continue;
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (rb != null && !rb.isKinematic) {
					go.transform.position += rb.velocity * dt;
					if (rb.drag > 0) rb.velocity *= Math.Max(0, 1 - rb.drag * dt);
				}
				// The agent walks a straight line at constant speed, unlike Unity, which follows a
				// path over the navmesh with acceleration and turning.
				NavMeshAgent agent = go.GetComponent<NavMeshAgent>();
				if (agent != null && agent.enabled && agent.hasDestination) {
					Vector3 to = agent.destination - go.transform.position;
					float step = Math.Min(agent.speed * dt, to.magnitude - agent.stoppingDistance);
					if (step > 0) go.transform.position += to / to.magnitude * step;
				}
			}

			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					// Any rigidbody on either side, kinematic or not, lets the pair collide here,
					// while Unity sends collision messages only when a non-kinematic body is
					// involved.
					if (a.gameObject == b.gameObject || (a.rigidbody == null && b.rigidbody == null) || !Overlap(a, b)) continue;
					now.Add((a, b));
					bool trigger = a.isTrigger || b.isTrigger;
					if (!contacts.Contains((a, b))) {
						if (trigger) Pair(a, b, "OnTriggerEnter");
						else {
							Engine.Send(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
							Engine.Send(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
						}
					}
					if (trigger) Pair(a, b, "OnTriggerStay");
				}
			}
			// Only trigger pairs get an exit message: unlike Unity, no OnCollisionStay or
			// OnCollisionExit is ever sent.
			foreach ((Collider a, Collider b) in contacts) {
				if (!now.Contains((a, b)) && a != null && b != null && a.gameObject.activeInHierarchy && b.gameObject.activeInHierarchy) {
					if (a.isTrigger || b.isTrigger) Pair(a, b, "OnTriggerExit");
				}
			}
			contacts = now;
		}

		static void Pair (Collider a, Collider b, string message) {
			Engine.Send(a.gameObject, message, b);
			Engine.Send(b.gameObject, message, a);
		}
	}
}
