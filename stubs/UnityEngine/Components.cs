// Stand-in for the Unity engine (not the engine itself): the built-in components that the scripts use.
// Nothing is drawn or heard: renderers keep their colours and sprites, sounds keep their length.
using System.Collections.Generic;

namespace UnityEngine {

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public float mass = 1;
		public float drag;

		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce (Vector3 force, ForceMode mode) {
			velocity += mode == ForceMode.Impulse ? force / mass : force;
		}
	}

	public class Collider : Component {
		public bool isTrigger;
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	// Axis-aligned: the object's rotation is not applied.
	public class BoxCollider : Collider {
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class Material {
		public Color color = Color.white;
	}

	// A blank placeholder for the art.
	public class Sprite {
		public string name;
	}

	public class Renderer : Component {
		public Material material = new Material();
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class Animator : Behaviour {
		Dictionary<string, int> ints = new Dictionary<string, int>();
		public void SetInteger (string name, int value) { ints[name] = value; }
		public int GetInteger (string name) { return ints.TryGetValue(name, out int v) ? v : 0; }
	}

	// A blank placeholder for a sound: only its length.
	public class AudioClip {
		public string name;
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		double endsAt = -1;

		public bool isPlaying { get { return Time.time < endsAt; } }
		public void Play () { endsAt = Time.time + (clip != null ? clip.length : 0); }
		public void Stop () { endsAt = -1; }
	}

	// Moved straight toward its destination by the physics step; there is no mesh.
	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		public float stoppingDistance;
		public bool updateRotation = true;
		internal Vector3 destination;
		internal bool hasDestination;

		public bool SetDestination (Vector3 target) {
			destination = target;
			hasDestination = true;
			return true;
		}
	}

	public class Camera : Behaviour {
		// Half the screen height in world units.
		public float orthographicSize = 5;

		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		// Pixels from the bottom left, and depth along the camera's forward.
		public Vector3 WorldToScreenPoint (Vector3 p) {
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((l.x / HalfWidth + 1) * Screen.width / 2, (l.y / orthographicSize + 1) * Screen.height / 2, l.z);
		}

		public Ray ScreenPointToRay (Vector3 s) {
			Vector3 l = new Vector3((s.x * 2 / Screen.width - 1) * HalfWidth, (s.y * 2 / Screen.height - 1) * orthographicSize, 0);
			return new Ray(transform.position + transform.rotation * l, transform.rotation * Vector3.forward);
		}
	}
}
