// Stand-in for the Unity engine (not the engine itself): the runtime that the host drives, one frame
// at a time, and the static services that the scripts call (Time, Input, Screen, Application,
// PlayerPrefs, Debug).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		// The host's scene builders, by level name.
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<string> log = new List<string>();
		public static Action<string> onLog;
		public static int errors;
		public static int frame;
		public static bool quit;

		internal static double now;
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static List<(Object obj, double at)> pending = new List<(Object, double)>();
		internal static string levelToLoad;

		// Starts over: no objects, no saved prefs, frame 0.
		public static void Reset () {
			Clear();
			Input.Reset();
			PlayerPrefs.DeleteAll();
			// A fixed seed of 1 makes every run draw the same numbers, unlike Unity, which seeds
			// differently on each run.
			Random.InitState(1);
			log.Clear();
			errors = 0;
			frame = 0;
			now = 0;
			quit = false;
			levelToLoad = null;
			Application.loadedLevelName = "";
		}

		// Destroys every scene object and runs the host's builder for the level.
		public static void Load (string level) {
			Clear();
			Application.loadedLevelName = level;
			if (scenes.TryGetValue(level, out Action build)) build();
			else Error(new ArgumentException("Level '" + level + "' couldn't be loaded"));
		}

		static void Clear () {
			foreach (GameObject go in objects.ToArray()) Kill(go);
			objects.Clear();
			coroutines.Clear();
			pending.Clear();
			Physics.Reset();
		}

		// Keeps a GameObject out of the scene, for Instantiate to copy.
		public static GameObject Prefab (GameObject go) {
			go.isPrefab = true;
			Remove(go);
			return go;
		}

		static void Remove (GameObject go) {
			objects.Remove(go);
			foreach (Transform ch in go.transform.children) Remove(ch.gameObject);
		}

		/// <summary>
		/// Awake runs at the start of the first Step in which the object is active, not when it is
		/// created as in Unity. FixedUpdate runs exactly once per Step, where Unity may run it zero
		/// or several times in a frame.
		/// </summary>
		public static void Step () {
			frame++;
			now = frame * (double)Time.deltaTime;
			GameObject[] scene = objects.ToArray();
			foreach (GameObject go in scene) {
				foreach (MonoBehaviour b in Behaviours(go)) {
					if (go.activeInHierarchy && !b.awoken && !b.destroyed) {
						b.awoken = true;
						Call(b, "Awake", null);
					}
				}
			}
			foreach (GameObject go in scene) {
				foreach (MonoBehaviour b in Behaviours(go)) {
					if (go.activeInHierarchy && b.awoken && !b.started && b.enabled && !b.destroyed) {
						b.started = true;
						Call(b, "Start", null);
					}
				}
			}
			Each("FixedUpdate");
			Physics.Step(Time.deltaTime);
			Each("Update");
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) co.done = true;
				else if (now >= co.resumeAt - 1e-6) Advance(co);
			}
			coroutines.RemoveAll(co => co.done);
			Each("LateUpdate");

			foreach (var p in pending.ToArray()) {
				if (p.at <= now + 1e-6) {
					pending.Remove(p);
					Kill(p.obj);
				}
			}
			if (levelToLoad != null) {
				string level = levelToLoad;
				levelToLoad = null;
				Load(level);
			}
			Input.EndFrame();
		}

		static List<MonoBehaviour> Behaviours (GameObject go) {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (Component c in go.components) {
				if (c is MonoBehaviour b) list.Add(b);
			}
			return list;
		}

		static void Each (string message) {
			foreach (GameObject go in objects.ToArray()) {
				foreach (MonoBehaviour b in Behaviours(go)) {
					if (go.activeInHierarchy && b.started && b.enabled && !b.destroyed) Call(b, message, null);
				}
			}
		}

		// To every behaviour of the object, enabled or not.
		internal static void Send (GameObject go, string message, object arg) {
			foreach (MonoBehaviour b in Behaviours(go)) {
				if (!b.destroyed) Call(b, message, arg);
			}
		}

		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// Found by name, private or public, on the script or its bases.
		static MethodInfo Find (Type type, string name) {
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType) {
				found = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			methods[(type, name)] = found;
			return found;
		}

		static void Call (MonoBehaviour b, string message, object arg) {
			MethodInfo m = Find(b.GetType(), message);
			if (m == null) return;
			try {
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Error(e.InnerException);
			}
		}

		internal static void Advance (Coroutine co) {
			try {
				if (!co.routine.MoveNext()) {
					co.done = true;
				} else if (co.routine.Current is WaitForSeconds w) {
					co.resumeAt = now + w.seconds;
				} else {
					co.resumeAt = now + Time.deltaTime / 2;
				}
			} catch (Exception e) {
				co.done = true;
				Error(e);
			}
		}

		// Logged and counted; the frame goes on.
		static void Error (Exception e) {
			errors++;
			string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			Log(e.GetType().Name + ": " + e.Message + " " + where);
		}

		internal static void Log (string line) {
			log.Add(line);
			if (onLog != null) onLog(line);
		}

		internal static void Destroy (Object obj, float t) {
			if (obj != null) pending.Add((obj, now + t));
		}

		static void Kill (Object obj) {
			if (obj == null) return;
			if (obj is GameObject go) {
				foreach (Transform ch in go.transform.children.ToArray()) Kill(ch.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
			} else if (obj is Component c) {
				c.gameObject.components.Remove(c);
			}
			obj.destroyed = true;
		}

		internal static Object Instantiate (Object original, Vector3? position, Quaternion? rotation) {
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = Clone(src, map);
			foreach (var pair in map) {
				if (pair.Key is Component from && !(from is Transform)) Copy(from, (Component)pair.Value, map);
			}
			copy.name = src.name + "(Clone)";
			copy.transform.position = position ?? src.transform.position;
			copy.transform.rotation = rotation ?? src.transform.rotation;
			return (Object)map[original];
		}

		static GameObject Clone (GameObject src, Dictionary<object, object> map) {
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.SetActive(src.activeSelf);
			if (src.transform is RectTransform rt) go.AddComponent<RectTransform>().sizeDelta = rt.sizeDelta;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components) {
				if (c is Transform) continue;
				Component made = (Component)Activator.CreateInstance(c.GetType());
				made.gameObject = go;
				go.components.Add(made);
				map[c] = made;
			}
			foreach (Transform ch in src.transform.children) {
				Transform t = Clone(ch.gameObject, map).transform;
				t.parent = go.transform;
				go.transform.children.Add(t);
			}
			return go;
		}

		// Fields are copied as the engine serialises them: a script's public fields, an engine
		// component's data. References inside the copied tree point to the copy's own.
		static void Copy (Component from, Component to, Dictionary<object, object> map) {
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType) {
				bool script = t.Assembly != typeof(Engine).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					// Non-public script fields are skipped even when marked SerializeField, while
					// Unity's Instantiate copies those too.
					if ((script && !f.IsPublic) || (t == typeof(Behaviour) && f.Name != "enabled")) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap (object v, Dictionary<object, object> map) {
			if (v is Object o && map.TryGetValue(o, out object mine)) return mine;
			if (v is Material m) return new Material { color = m.color };
			if (v is Array a) {
				Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList list && v.GetType().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) copy.Add(Remap(e, map));
				return copy;
			}
			return v;
		}
	}

	public static class Time {
		/// <summary>
		/// Every frame lasts exactly 0.02 s, unlike Unity, where deltaTime follows real frame time.
		/// Time.time is thus frame × 0.02, for example 1.0 at frame 50.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get { return (float)Engine.now; } }
	}

	public static class Screen {
		/// <summary>
		/// A fixed size, unlike Unity, which reports the real window.
		/// </summary>
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class Application {
		public static string loadedLevelName = "";
		// Takes effect at the end of the frame.
		public static void LoadLevel (string name) { Engine.levelToLoad = name; }
		public static void Quit () { Engine.quit = true; }
	}

	// Kept for the run.
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt (string key) { return ints.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static void DeleteAll () { ints.Clear(); }
	}

	public static class Debug {
		public static void Log (object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
		// Nothing is drawn.
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
		public static void DrawLine (Vector3 start, Vector3 end, Color color) { }
	}

	public enum KeyCode { None, W, A, S, D, E, F, P, Q, Space, Escape, Backspace, LeftShift, LeftControl, LeftAlt, Alpha1, Alpha2 }

	// The host presses and releases; Down and Up hold only for the frame of the change.
	public static class Input {
		public static Vector3 mousePosition;
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		static bool[] mouse = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];

		public static void Press (KeyCode k) { if (held.Add(k)) down.Add(k); }
		public static void Release (KeyCode k) { held.Remove(k); }
		public static void PressMouse (int b) { mouseDown[b] = !mouse[b]; mouse[b] = true; }
		public static void ReleaseMouse (int b) { mouseUp[b] = mouse[b]; mouse[b] = false; }

		internal static void EndFrame () {
			down.Clear();
			mouseDown = new bool[3];
			mouseUp = new bool[3];
		}
		internal static void Reset () {
			held.Clear();
			mouse = new bool[3];
			EndFrame();
		}

		public static bool GetKey (KeyCode k) { return held.Contains(k); }
		public static bool GetKeyDown (KeyCode k) { return down.Contains(k); }
		public static bool GetMouseButton (int b) { return mouse[b]; }
		public static bool GetMouseButtonUp (int b) { return mouseUp[b]; }

		public static bool GetButtonDown (string name) {
			switch (name) {
				case "Fire1": return mouseDown[0] || down.Contains(KeyCode.LeftControl);
				case "Fire2": return mouseDown[1] || down.Contains(KeyCode.LeftAlt);
				case "Jump": return down.Contains(KeyCode.Space);
			}
			throw new ArgumentException("Input Button " + name + " is not setup");
		}
	}
}
