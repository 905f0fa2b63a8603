// Stand-in for the Unity engine (namespace UnityEngine), written from the game's scripts: only the
// members that they call, plus Engine, the frame loop that the console host in example/ drives.
// No physics simulation and no rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public string name;
		internal virtual bool gone => false;

		// A destroyed object compares equal to null, as in the engine.
		public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (a is null || a.gone) && (b is null || b.gone);
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Here the rotation is ignored and each component is a shallow member copy with no
			// Awake call, while Unity applies the rotation and copies the whole object with its
			// children.
			GameObject o = (GameObject)original, c = new GameObject(o.name + "(Clone)") { tag = o.tag };
			c.components.Clear();
			foreach (Component k in o.components) {
				Component m = (Component)k.MemberwiseClone();
				m.gameObject = c;
				if (m is MonoBehaviour b) b.started = false;
				c.components.Add(m);
			}
			c.transform.position = position;
			return c;
		}

		/// <summary>
		/// Here a delay of 0 destroys at once, while Unity waits until after the current Update
		/// loop. Only a GameObject may be passed here, while Unity also destroys components.
		/// </summary>
		public static void Destroy(Object obj, float t = 0) => Engine.Destroy((GameObject)obj, t);
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool destroyed;
		internal override bool gone => destroyed;
		public string tag = "Untagged";
		public bool active = true;

		public GameObject(string name) {
			this.name = name;
			AddComponent(typeof(Transform));
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)GetComponent(typeof(Transform));
		public Collider collider => (Collider)GetComponent(typeof(Collider));
		public Rigidbody rigidbody => (Rigidbody)GetComponent(typeof(Rigidbody));

		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.active && o.name == name);
		public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.active && o.tag == tag);

		public void SendMessage(string methodName, object value) {
			// Only public methods are found here, and a missing receiver is skipped silently.
			// Unity also calls non-public methods and by default logs an error when nothing
			// receives the message.
			foreach (Component c in components.ToList()) c.GetType().GetMethod(methodName)?.Invoke(c, new[] { value });
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal override bool gone => gameObject.gone;
		public Transform transform => gameObject.transform;
		public Collider collider => gameObject.collider;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));
		public Animation animation => (Animation)GetComponent(typeof(Animation));
		public bool active { get => gameObject.active; set => gameObject.active = value; }
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
	}

	public class MonoBehaviour : Component {
		internal bool started;
		public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
	}

	/// <summary>
	/// The engine's loop: the host builds a scene's objects, then calls Frame once per frame.
	/// </summary>
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static double time;
		static List<(double at, MonoBehaviour owner, IEnumerator routine)> waits = new List<(double, MonoBehaviour, IEnumerator)>();
		static List<(double at, GameObject obj)> doomed = new List<(double, GameObject)>();

		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) waits.Add((time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), owner, routine));
		}

		internal static void Destroy(GameObject obj, float t) {
			if (t > 0) doomed.Add((time + t, obj));
			else { obj.destroyed = true; objects.Remove(obj); }
		}

		public static void Clear() {
			objects.Clear();
			waits.Clear();
			doomed.Clear();
		}

		public static void Frame(float deltaTime) {
			time += deltaTime;
			var scripts = objects.Where(o => o.active).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in scripts.Where(b => !b.started)) {
				b.started = true;
				Call(b, "Start");
			}
			foreach (string method in new[] { "Update", "LateUpdate" })
				foreach (MonoBehaviour b in scripts) if (b.active && !b.gone) Call(b, method);
			// Waiting coroutines resume after LateUpdate here, while Unity resumes them after
			// Update and before LateUpdate.
			foreach (var w in waits.Where(w => w.at <= time + 1e-6).ToList()) {
				waits.Remove(w);
				if (!w.owner.gone) Resume(w.owner, w.routine);
			}
			foreach (var d in doomed.Where(d => d.at <= time + 1e-6).ToList()) {
				doomed.Remove(d);
				Destroy(d.obj, 0);
			}
		}

		static void Call(MonoBehaviour b, string method) => b.GetType().GetMethod(method, Type.EmptyTypes)?.Invoke(b, null);
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static bool operator ==(Vector3 a, Vector3 b) => Distance(a, b) < 1e-5f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public static float Distance(Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
		public void Normalize() {
			float m = Distance(this, new Vector3());
			this = m > 1e-5f ? new Vector3(x / m, y / m, z / m) : new Vector3();
		}
		public override string ToString() => FormattableString.Invariant($"({x:0.##}, {y:0.##}, {z:0.##})");
	}

	public struct Quaternion {
		public static Quaternion identity => new Quaternion();
	}

	public static class Mathf {
		public static float Abs(float f) => Math.Abs(f);
		public static float Min(float a, float b) => Math.Min(a, b);
	}

	public struct Color {
		public float r, g, b, a;
	}

	public class Material {
		public Color color;
	}

	public class LineRenderer : Component {
		public bool enabled = true;
		public Material material = new Material();
		public Vector3[] points = new Vector3[0];
		public void SetWidth(float start, float end) { }	// widths only matter to a renderer
		public void SetVertexCount(int count) => Array.Resize(ref points, count);
		public void SetPosition(int index, Vector3 position) => points[index] = position;
	}

	/// <summary>
	/// One screen pixel is one world unit, offset by the camera's x and y; rays run along +z.
	/// </summary>
	public class Camera : Component {
		public static Camera main => Engine.objects.Where(o => o.active).Select(o => o.GetComponent(typeof(Camera)) as Camera).FirstOrDefault(c => c != null);
		public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position + new Vector3(position.x, position.y, 0), new Vector3(0, 0, 1));
		public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + position;
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
	}

	/// <summary>
	/// A box of the given size around its transform's position.
	/// </summary>
	public class Collider : Component {
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			float near = 0, far = maxDistance;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] c = { transform.position.x, transform.position.y, transform.position.z }, h = { size.x / 2, size.y / 2, size.z / 2 };
			for (int i = 0; i < 3; i++) {
				if (d[i] == 0) {
					if (Math.Abs(o[i] - c[i]) > h[i]) return false;
					continue;
				}
				float t1 = (c[i] - h[i] - o[i]) / d[i], t2 = (c[i] + h[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far) return false;
			hitInfo.distance = near;
			hitInfo.point = ray.origin + ray.direction * near;
			return true;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic, useGravity;
	}

	public static class Physics {
		public static void IgnoreCollision(Collider collider1, Collider collider2) { }	// nothing collides here: the host delivers hits
	}

	public class Collision { }

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Component {
		public AudioClip clip;
		double end = -1;
		public bool isPlaying => Engine.time < end - 1e-6;
		public void Play() => end = Engine.time + clip.length;
		public void Stop() => end = -1;
	}

	public class Animation : Component {
		public string playing;
		public void Play(string animation) => playing = animation;
	}

	public enum KeyCode { Escape }

	/// <summary>
	/// Set by the host each frame.
	/// </summary>
	public static class Input {
		public static bool held, pressed, escape;
		public static Vector3 mousePosition;
		/// <summary>
		/// The button number is ignored, so every button reads the host's one flag; Unity reports
		/// each mouse button separately.
		/// </summary>
		public static bool GetMouseButton(int button) => held;
		public static bool GetMouseButtonDown(int button) => pressed;
		public static bool GetKey(KeyCode key) => key == KeyCode.Escape && escape;
	}

	public static class Screen {
		public static int sleepTimeout = -2;
	}

	public static class Application {
		public static int? level;		// the host loads it at the end of the frame
		public static void LoadLevel(int index) => level = index;
	}

	/// <summary>
	/// Kept in a file in the working folder: read at first use, written by each change.
	/// </summary>
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> values;
		static Dictionary<string, int> Values => values ??= File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static int GetInt(string key) => Values.TryGetValue(key, out int v) ? v : 0;
		public static void SetInt(string key, int value) {
			Values[key] = value;
			Save();
		}
		public static void DeleteAll() {
			Values.Clear();
			Save();
		}
		static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}
}
