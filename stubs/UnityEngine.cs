// A plain stand-in for the Unity engine: only what the scripts in src/ call, with the frame loop run by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public static implicit operator bool (Object o) => o != null && !o.destroyed;

		public static T FindObjectOfType<T> () where T : Object =>
			Engine.Scene.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

		/// <summary>
		/// Destruction takes effect at once and works only on a GameObject, since a component fails
		/// the cast; Unity defers destruction to the end of the frame and also accepts components.
		/// </summary>
		public static void Destroy (Object obj) {
			var g = (GameObject)obj;
			g.destroyed = true;
			Engine.Scene.Remove(g);
		}

		/// <summary>
		/// Only the original's own components are shallow-cloned, with a fresh transform and no
		/// children; Unity clones the whole hierarchy.
		/// </summary>
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			var from = original as GameObject;
			var copy = new GameObject();
			copy.SetActive(from.activeSelf);
			copy.transform.position = position;
			foreach (var c in from.components.Skip(1)) {
				var clone = (Component)c.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			return copy as T;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject () {
			transform = AddComponent<Transform>();
			Engine.Scene.Add(this);
		}

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();

		/// <summary>
		/// Every component type is tried, and one without the named method is skipped silently;
		/// Unity calls only MonoBehaviour methods and by default logs an error when no receiver is
		/// found.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			foreach (var c in components.ToList()) Engine.Call(c, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T>();

		public T[] GetComponentsInChildren<T> () =>
			gameObject.components.OfType<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
	}

	public class Transform : Component {
		public Vector3 position, forward;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get => parentTransform;
			// The child is added to the new parent's list but stays in the old parent's, and a
			// null parent throws; Unity moves the child and accepts null to unparent it.
			set { parentTransform = value; value.children.Add(this); }
		}

		public Transform GetChild (int index) => children[index];
		public void LookAt (Vector3 worldPosition) { forward = (worldPosition - position).normalized; }
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public Coroutine StartCoroutine (IEnumerator routine) {
			var c = new Coroutine { routine = routine, owner = this };
			Engine.routines.Add(c);
			c.Step();
			return c;
		}

		public Coroutine StartCoroutine (string methodName) => StartCoroutine((IEnumerator)Engine.Call(this, methodName));
		public static void print (object message) => Console.WriteLine(message);
	}

	public class Coroutine {
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal Coroutine waiter;
		internal object wait;
		internal bool done;
		int frame;

		internal bool Ready => frame < Engine.frame && !(wait is Coroutine) && !(wait is WaitForSeconds w && Time.time < w.end);

		internal void Step () {
			frame = Engine.frame;
			do {
				if (!routine.MoveNext()) {
					done = true;
					waiter?.Step();
					return;
				}
				wait = routine.Current;
			} while (wait is Coroutine c && c.done);
			if (wait is Coroutine child) child.waiter = this;
		}
	}

	public class WaitForSeconds {
		internal float end;
		public WaitForSeconds (float seconds) { end = Time.time + seconds; }
	}

	public static class Time {
		public static float timeScale = 1, time, realtimeSinceStartup;
		public static float deltaTime => Engine.Step * timeScale;
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt (string key, int defaultValue) => values.GetValueOrDefault(key, defaultValue);
		public static void SetInt (string key, int value) { values[key] = value; }
	}

	// Not Unity's: steps frames and clears the scene, for the example and the tests.
	public static class Engine {
		public const float Step = 1 / 60f;
		public static readonly List<GameObject> Scene = new List<GameObject>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static int frame;

		public static void Frame () {
			var live = Scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (var b in live.Where(b => !b.awoken)) {
				b.awoken = true;
				Call(b, "Awake");
			}
			foreach (var b in live.Where(b => b.enabled && b.gameObject.activeInHierarchy)) {
				if (!b.started) {
					b.started = true;
					Call(b, "Start");
				}
				Call(b, "Update");
			}
			foreach (var c in routines.ToList()) {
				if (!c.done && c.owner.gameObject.activeInHierarchy && c.Ready) c.Step();
			}
			routines.RemoveAll(c => c.done);
			frame++;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += Step;
		}

		public static void Run (float seconds) {
			for (int i = (int)Math.Round(seconds / Step); i > 0; i--) Frame();
		}

		public static void Clear () {
			Scene.Clear();
			routines.Clear();
		}

		internal static object Call (object target, string methodName, object value = null) {
			var m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m?.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value });
		}
	}

	public class Rigidbody : Component { public bool isKinematic; }
	public class Collider : Behaviour { public bool isTrigger; }
	public class Collision { public GameObject gameObject; }

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool (string name, bool value) { bools[name] = value; }
		public bool GetBool (string name) => bools.GetValueOrDefault(name);
	}

	public class AudioSource : Behaviour {
		public bool isPlaying = true;
		public void Stop () { isPlaying = false; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => this * (1 / magnitude);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString () => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion { public static Quaternion identity; }

	public class SpaceAttribute : Attribute { public SpaceAttribute (float height) { } }
}

namespace UnityEngine.UI {
	public class Text : Behaviour { public string text = ""; }
	public class Slider : Behaviour { public float value; }
	public class Button : Behaviour { public bool interactable = true; }
}
