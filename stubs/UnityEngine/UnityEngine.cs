// A stand-in for the Unity engine: the members the game's scripts call, and the engine's own part
// around them (Engine.Frame runs a frame). No rendering, physics or input.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using static System.MathF;

namespace UnityEngine {

	public class Object {

		/// <summary>
		/// Unlike Unity, the copy gets no child objects, and its Awake waits for the next
		/// Engine.Frame instead of running inside Instantiate.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			GameObject source = (original as Component)?.gameObject ?? original as GameObject;
			GameObject copy = (GameObject)source.MemberwiseClone();
			copy.components = source.components.Select(c => (Component)c.MemberwiseClone()).ToList();
			foreach (Component c in copy.components) {
				c.gameObject = copy;
				if (c is Transform t) t.children = new();
			}
			Engine.scene.Add(copy);
			int index = source.components.IndexOf(original as Component);
			return (T)(index < 0 ? copy : (Object)copy.components[index]);
		}

		/// <summary>
		/// Removes the object at once and ignores a component argument, whereas Unity destroys at
		/// the end of the frame and can destroy a single component.
		/// </summary>
		public static void Destroy(Object obj) => Engine.scene.Remove(obj as GameObject);

		public static T[] FindObjectsOfType<T>() => Engine.scene.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<T>().ToArray();
	}

	public static class Engine {

		internal static List<GameObject> scene = new();
		static HashSet<Component> awoken = new(), started = new();

		// Drops the last scene's objects, as loading a scene does.
		public static void NewScene() => scene.Clear();

		public static void Frame(float seconds = 0.02f) {
			Time.deltaTime = seconds * Time.timeScale;
			MonoBehaviour[] live = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour m in live) if (awoken.Add(m)) Call(m, "Awake");
			foreach (MonoBehaviour m in live) if (started.Add(m)) Call(m, "Start");
			foreach (MonoBehaviour m in live) if (m.gameObject.activeSelf) Call(m, "Update");
		}

		internal static void Call(Component c, string method) =>
			c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
	}

	public sealed class GameObject : Object {

		internal List<Component> components = new();

		public GameObject() {
			Engine.scene.Add(this);
			AddComponent<Transform>();
		}

		public bool activeSelf { get; private set; } = true;
		public Transform transform => (Transform)components[0];

		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public void SendMessage(string method) => components.ToList().ForEach(c => Engine.Call(c, method));
	}

	public class Component : Object {

		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		/// <summary>
		/// Includes components on inactive children, which Unity leaves out unless asked.
		/// </summary>
		public T[] GetComponentsInChildren<T>() =>
			gameObject.components.OfType<T>().Concat(transform.children.SelectMany(t => t.GetComponentsInChildren<T>())).ToArray();
	}

	public class MonoBehaviour : Component { }

	public class Transform : Component {

		public Vector3 position;
		// Euler angles in degrees, turned z, then x, then y.
		public Vector3 rotation;
		internal List<Transform> children = new();

		public Vector3 forward {
			get {
				float x = rotation.x * PI / 180, y = rotation.y * PI / 180;
				return new Vector3(Sin(y) * Cos(x), -Sin(x), Cos(y) * Cos(x));
			}
		}

		public void Rotate(float x, float y, float z) => rotation += new Vector3(x, y, z);
		/// <summary>
		/// Never detaches from a former parent, as Unity's SetParent does.
		/// </summary>
		public void SetParent(Transform parent) => parent.children.Add(this);
	}

	public struct Vector3 {

		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public void Normalize() => this = this * (1 / Sqrt(x * x + y * y + z * z));
	}

	public struct Color {

		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Random {
		public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class AudioListener {
		public static bool pause;
	}

	public class AudioSource : Component {
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	/// <summary>
	/// Kept only in memory, whereas Unity saves PlayerPrefs between runs.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new();
		public static int GetInt(string key, int defaultValue = 0) => ints.GetValueOrDefault(key, defaultValue);
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	public static class Debug {
		public static void Log(object message) => System.Console.WriteLine(message);
	}
}

namespace UnityEngine.UI {

	public class Text : Component {
		public string text;
	}

	public class Button : Component { }

	public class Image : Component {
		public Color color;
	}
}
