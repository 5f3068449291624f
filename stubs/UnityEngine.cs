// A plain stand-in for the part of the Unity engine that the game's scripts call, with the engine's loop
// (Engine.Step). It is not the engine: there is no rendering, physics or sound, only what the scripts need to run.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) {} }

	public class Object {
		public virtual string name { get; set; }

		// Copies the original's object with each of its components and their field values into the scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var from = ((Component)original).gameObject;
			var copy = new GameObject(from.name);
			copy.components = from.components.Select(c => c.CopyTo(copy)).ToList();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy.components[from.components.IndexOf((Component)original)];
		}
		public static void Destroy(Object obj) { Engine.objects.Remove((GameObject)obj); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static Object[] FindObjectsOfType(Type type) {
			return Engine.objects.SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public Transform transform { get { return GetComponent<Transform>(); } }
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.name == name); }
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		internal Component CopyTo(GameObject owner) {
			var c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.Euler(0, 0, 0);
	}
	public class MonoBehaviour : Component {}
	public class Collider : Component {}

	public class AudioClip : Object {}
	public class AudioSource : Component {
		// Stands for the speaker.
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound: " + clip.name); }
	}
	public class Material : Object { public Color color; }

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}
	public struct Quaternion {
		public float x, y, z, w;
		// Angles in degrees, applied about z, then x, then y, as the engine does.
		public static Quaternion Euler(float x, float y, float z) {
			double r = Math.PI / 360, cx = Math.Cos(x * r), sx = Math.Sin(x * r), cy = Math.Cos(y * r),
				sy = Math.Sin(y * r), cz = Math.Cos(z * r), sz = Math.Sin(z * r);
			return new Quaternion { x = (float)(cy * sx * cz + sy * cx * sz), y = (float)(sy * cx * cz - cy * sx * sz),
				z = (float)(cy * cx * sz - sy * sx * cz), w = (float)(cy * cx * cz + sy * sx * sz) };
		}
		// The angles that Euler takes back to this rotation.
		public Vector3 eulerAngles { get {
			double d = 180 / Math.PI;
			return new Vector3((float)(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1)) * d),
				(float)(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y)) * d),
				(float)(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z)) * d));
		} }
	}
	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (max - min) * (float)random.NextDouble(); }
	}
	public static class Mathf {
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}
	public static class Time {
		public static float fixedDeltaTime = 0.02f;
	}

	// The host's side: the scene and the engine's loop.
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// Empties the scene, as loading a new scene does.
		public static void Clear() {
			objects.Clear();
			started.Clear();
			touching.Clear();
		}
		// Takes a prefab out of the scene: it gets no calls and Find does not see it; Instantiate still copies it.
		public static void Prefab(GameObject prefab) { objects.Remove(prefab); }

		// One frame of one fixed step: Start where not yet sent, FixedUpdate, triggers, Update.
		public static void Step() {
			foreach (var b in Behaviours(objects).Where(started.Add)) Send(b, "Start");
			foreach (var b in Behaviours(objects)) Send(b, "FixedUpdate");
			var colliders = objects.Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
			foreach (var a in colliders) foreach (var c in colliders.Where(c => c != a)) {
				Vector3 p = a.transform.position, q = c.transform.position;
				if (Math.Abs(p.x - q.x) >= 1 || Math.Abs(p.y - q.y) >= 1 || Math.Abs(p.z - q.z) >= 1) touching.Remove((a, c));
				else if (touching.Add((a, c))) foreach (var b in Behaviours(new[] { a.gameObject })) Send(b, "OnTriggerEnter", c);
			}
			foreach (var b in Behaviours(objects)) Send(b, "Update");
		}
		static List<MonoBehaviour> Behaviours(IEnumerable<GameObject> owners) {
			return owners.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}
		static void Send(MonoBehaviour b, string message, params object[] args) {
			var method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null && objects.Contains(b.gameObject) && started.Contains(b)) method.Invoke(b, args);
		}
	}
}
