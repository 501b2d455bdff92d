// Stand-in for the Unity engine (not the engine itself): objects, components and the transform tree.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		string objName;
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }

		// A destroyed object equals null, as in the engine.
		public static bool operator == (Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode () { return base.GetHashCode(); }
		public override string ToString () { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy (Object obj) { Destroy(obj, 0); }
		public static void Destroy (Object obj, float t) { Engine.Destroy(obj, t); }

		public static Object Instantiate (Object original) { return Engine.Instantiate(original, null, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			return Engine.Instantiate(original, position, rotation);
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool isPrefab;
		bool active = true;

		public string tag = "Untagged";
		public Transform transform { get; internal set; }

		public GameObject (string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !isPrefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		/// <summary>
		/// Only the flag changes: unlike Unity, no OnEnable or OnDisable message reaches the
		/// object's behaviours.
		/// </summary>
		public void SetActive (bool value) { active = value; }

		/// <summary>
		/// Awake is not run here, unlike Unity, which runs Awake on a component added to an active
		/// object before AddComponent returns.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			if (c is Transform t) {
				// A UI object trades its Transform for a RectTransform.
				t.localPosition = transform.localPosition;
				t.localRotation = transform.localRotation;
				t.parent = transform.parent;
				t.children = transform.children;
				foreach (Transform ch in t.children) ch.parent = t;
				if (t.parent != null) t.parent.children[t.parent.children.IndexOf(transform)] = t;
				components[0] = t;
				transform = t;
			} else {
				components.Add(c);
			}
			return c;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components) {
				if (c is T found) return found;
			}
			return null;
		}

		/// <summary>
		/// Inactive children are searched too, unlike Unity, whose default call skips inactive
		/// objects.
		/// </summary>
		public T[] GetComponentsInChildren<T> () where T : Component {
			List<T> found = new List<T>();
			foreach (Component c in components) {
				if (c is T t) found.Add(t);
			}
			foreach (Transform ch in transform.children) found.AddRange(ch.gameObject.GetComponentsInChildren<T>());
			return found.ToArray();
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		// First active scene object with the tag, or null.
		public static GameObject FindGameObjectWithTag (string tag) {
			foreach (GameObject go in Engine.objects) {
				if (go.tag == tag && go.activeInHierarchy) return go;
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
	}

	public class Behaviour : Component {
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour {
		// Runs to the first yield at once; the engine resumes it after Update.
		public Coroutine StartCoroutine (IEnumerator routine) {
			Coroutine co = new Coroutine { owner = this, routine = routine };
			Engine.Advance(co);
			if (!co.done) Engine.coroutines.Add(co);
			return co;
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal double resumeAt;
		internal bool done;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		internal Transform parent;
		internal List<Transform> children = new List<Transform>();

		public Transform GetChild (int i) { return children[i]; }

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 TransformDirection (Vector3 v) { return rotation * v; }

		// Keeps the world position and rotation.
		public void SetParent (Transform p) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parent != null) parent.children.Remove(this);
			parent = p;
			if (p != null) p.children.Add(this);
			position = pos;
			rotation = rot;
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
	}
}
