// Stand-in for the Unity engine: only the types and members that src/ calls, plus Engine, the engine's
// own part (frames, keys, messages, the serializer). Physics, rendering and sound output are not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> world = new List<GameObject> ();
		internal static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();
		internal static List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)> ();
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		public static string scene;

		public static void Reset () {
			world.Clear (); started.Clear (); routines.Clear (); keys.Clear ();
			scene = null;
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
		}

		// Holds the key down for the next frame.
		public static void Press (KeyCode key) {
			keys.Add (key);
		}

		// Sets a field, [SerializeField] private ones too, as the Inspector does.
		public static void Set (object target, string field, object value) {
			target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue (target, value);
		}

		/// <summary>
		/// FixedUpdate runs exactly once per Step with the frame's deltaTime, whereas Unity runs it
		/// on its own fixed timestep, zero or more times per frame.
		/// </summary>
		public static void Step (int frames = 1, float frameTime = 1f / 60) {
			for (int f = 0; f < frames; f++) {
				Time.deltaTime = frameTime * Time.timeScale;
				Time.time += Time.deltaTime;
				var live = world.Where (g => g.activeSelf).SelectMany (g => g.components.OfType<MonoBehaviour> ()).Where (b => b.enabled).ToList ();
				foreach (var b in live) if (started.Add (b)) Call (b, "Start", null);
				foreach (var b in live) Call (b, "FixedUpdate", null);
				foreach (var b in live) Call (b, "Update", null);
				foreach (var r in routines.ToArray ()) {
					if (!world.Contains (r.owner.gameObject) || !r.owner.gameObject.activeSelf) {
						routines.Remove (r);
					} else if (!(r.routine.Current is WaitForSeconds w) || w.until <= Time.time) {
						if (!r.routine.MoveNext ()) routines.Remove (r);
					}
				}
				keys.Clear ();
			}
		}

		internal static object Call (object target, string method, object value) {
			var m = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m?.Invoke (target, m.GetParameters ().Length == 0 ? null : new[] { value });
		}
	}

	public class Object {
		public string name;

		public static void Destroy (Object obj) {
			// The object leaves the world at once, so Find misses it on the very next line; Unity
			// destroys objects at the end of the frame.
			Engine.world.Remove (obj as GameObject);
		}

		// Copies a GameObject with its components; references between them are not remapped.
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			var source = original as GameObject;
			var copy = new GameObject (source.name + "(Clone)") { tag = source.tag };
			copy.SetActive (source.activeSelf);
			foreach (var c in source.components.Where (c => !(c is Transform))) copy.components.Add (c.CopyTo (copy));
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy as T;
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.world.Add (this);
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			// Awake and OnEnable are not called here, unlike Unity's AddComponent, which runs
			// Awake immediately; Start only comes on the next Step.
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		// Calls the method on every MonoBehaviour of this object, as contacts, clicks and animation events do.
		public void SendMessage (string methodName, object value = null) {
			// A method that no component has is skipped silently, whereas Unity's default
			// SendMessage reports an error when there is no receiver.
			foreach (var b in components.OfType<MonoBehaviour> ().ToList ()) Engine.Call (b, methodName, value);
		}

		public static GameObject Find (string name) {
			return Engine.world.FirstOrDefault (g => g.activeSelf && g.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag) {
			return Engine.world.FirstOrDefault (g => g.activeSelf && g.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		// Objects have no children in this stand-in, so the object itself is searched.
		public T GetComponentInChildren<T> () {
			return gameObject.GetComponent<T> ();
		}

		internal Component CopyTo (GameObject owner) {
			var c = (Component)MemberwiseClone ();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		// Runs the IEnumerator method up to its first yield now, and the rest as frames pass.
		public void StartCoroutine (string methodName) {
			var routine = (IEnumerator)Engine.Call (this, methodName, null);
			if (routine.MoveNext ()) Engine.routines.Add ((this, routine));
		}

		public static void print (object message) {
			Console.WriteLine (message);
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 up => rotation * new Vector3 (0, 1, 0);

		public void LookAt (Transform target) {
			var d = target.position - position;
			double yaw = Math.Atan2 (d.x, d.z) / 2, pitch = -Math.Atan2 (d.y, Math.Sqrt (d.x * d.x + d.z * d.z)) / 2;
			float sy = (float)Math.Sin (yaw), cy = (float)Math.Cos (yaw), sx = (float)Math.Sin (pitch), cx = (float)Math.Cos (pitch);
			rotation = new Quaternion (cy * sx, sy * cx, -sy * sx, cy * cx);
		}
	}

	/// <summary>
	/// Equality here is exact and field by field, whereas Unity's Vector3 == treats vectors closer
	/// than a small tolerance as equal.
	/// </summary>
	public record struct Vector3 (float x, float y, float z) {
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		internal static Vector3 Cross (Vector3 a, Vector3 b) => new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	public record struct Quaternion (float x, float y, float z, float w) {
		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			var u = new Vector3 (q.x, q.y, q.z);
			var t = Vector3.Cross (u, v) * 2;
			return v + t * q.w + Vector3.Cross (u, t);
		}
	}

	public record struct Color (float r, float g, float b, float a) {
		public static Color cyan => new Color (0, 1, 1, 1);
	}

	public struct LayerMask { }

	public enum KeyCode { G, Escape }

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public static class Time {
		/// <summary>
		/// These are plain writable fields; in Unity, time and deltaTime are read-only and set by
		/// the engine.
		/// </summary>
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Input {
		public static bool anyKeyDown => Engine.keys.Count > 0;

		public static bool GetKeyDown (KeyCode key) {
			return Engine.keys.Contains (key);
		}
	}

	public class WaitForSeconds {
		internal float until;

		public WaitForSeconds (float seconds) {
			until = Time.time + seconds;
		}
	}

	public class Collision {
		public GameObject gameObject;

		public Collision (GameObject other) {
			gameObject = other;
		}
	}

	public class Collider : Component { }

	public class Camera : Behaviour { }

	public class Animator : Behaviour {
		public List<string> triggers = new List<string> ();

		public void SetTrigger (string name) {
			triggers.Add (name);
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
		public Vector3 velocity;

		// Mass 1, the force taken as one impulse.
		public void AddForce (Vector3 force) {
			velocity += force;
		}
	}

	public class AudioClip : Object { }

	public class Sprite : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}
	}

	public static class Resources {
		// Finds the asset by its path under Resources/ beside the program, whatever its file type.
		public static T Load<T> (string path) where T : Object, new() {
			var dir = new DirectoryInfo (Path.Combine (AppContext.BaseDirectory, "Resources", Path.GetDirectoryName (path)));
			return dir.Exists && dir.GetFiles (Path.GetFileName (path) + ".*").Any () ? new T { name = Path.GetFileName (path) } : null;
		}
	}

	public static class Application {
		public static void LoadLevel (string name) {
			SceneManagement.SceneManager.LoadScene (name);
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		// Only records the scene asked for, in Engine.scene.
		public static void LoadScene (string sceneName) {
			Engine.scene = sceneName;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
		public Color color;
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}
}
