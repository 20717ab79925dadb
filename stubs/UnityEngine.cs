// Stand-in for the Unity engine, which is not rebuilt: only the members that the project's code
// calls, plus the engine's own loop (Engine) and the host's input, for the example and the tests
// to drive. What the engine would show or do outside the game is printed, and the last of each kept.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Only null counts as false in this stub. Unity's operator also gives false for an object
		/// that has been destroyed.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null);
		}
	}

	public sealed class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf = true;

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeInHierarchy { get { return activeSelf; } }

		public static GameObject Find(string name)
		{
			return all.Find(go => go.activeSelf && go.name == name);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Engine.components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			return components.Find(c => type.IsInstanceOfType(c));
		}

		/// <summary>
		/// Deactivating stops coroutines and sends OnDisable, but reactivating sends no OnEnable
		/// here, unlike Unity, which calls OnEnable.
		/// </summary>
		public void SetActive(bool value)
		{
			if (activeSelf && !value) {
				activeSelf = false;
				foreach (Component c in components) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb) {
						mb.StopAllCoroutines();
						Engine.Send(mb, "OnDisable");
					}
				}
			}
			activeSelf = value;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		public Vector3 localScale = Vector3.one;
		public Vector3 localPosition;
		public Quaternion rotation;
	}

	public class Camera : Component
	{
		public float fieldOfView = 60f;
	}

	public class MonoBehaviour : Component
	{
		class Routine
		{
			public string name;
			public IEnumerator body;
			public double wakeTime;
			public int frame;
		}

		List<Routine> routines = new List<Routine>();
		internal bool awoken, started;

		public void StartCoroutine(IEnumerator routine)
		{
			Run(new Routine { body = routine });
		}

		public void StartCoroutine(string methodName)
		{
			IEnumerator body = (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null);
			Run(new Routine { name = methodName, body = body });
		}

		public void StopCoroutine(string methodName)
		{
			routines.RemoveAll(r => r.name == methodName);
		}

		public void StopAllCoroutines()
		{
			routines.Clear();
		}

		void Run(Routine r)
		{
			routines.Add(r);
			Resume(r);
		}

		void Resume(Routine r)
		{
			if (!r.body.MoveNext()) {
				routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wakeTime = Engine.clock + (wait != null ? wait.seconds : 0f);
			r.frame = Engine.frameCount;
		}

		// Resumes each coroutine that is due: WaitForSeconds on game time, anything else next frame.
		internal void ResumeDue()
		{
			foreach (Routine r in routines.ToArray()) {
				if (routines.Contains(r) && r.frame < Engine.frameCount && Engine.clock >= r.wakeTime - 0.000001) {
					Resume(r);
				}
			}
		}
	}

	/// <summary>
	/// The engine's loop, for the host: Step advances one frame, Clear empties the scene, and
	/// onLoadLevel receives each level that the game loads, at the end of the frame that asked.
	/// </summary>
	public static class Engine
	{
		internal static List<Component> components = new List<Component>();
		internal static string pendingLevel;
		internal static double clock;
		public static int frameCount;
		public static Action<string> onLoadLevel;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void Step(float deltaTime)
		{
			frameCount++;
			Time.deltaTime = deltaTime;
			clock += deltaTime;
			Time.time = (float)clock;
			List<MonoBehaviour> behaviours = components.FindAll(c => c is MonoBehaviour).ConvertAll(c => (MonoBehaviour)c);
			foreach (MonoBehaviour mb in behaviours) {
				// Awake reaches every behaviour at the next Step, including those on inactive
				// objects. Unity calls Awake when an active object's component is added, and waits
				// until activation for inactive objects.
				if (!mb.awoken) {
					mb.awoken = true;
					Send(mb, "Awake");
				}
			}
			foreach (MonoBehaviour mb in behaviours) {
				if (!mb.started && mb.gameObject.activeSelf) {
					mb.started = true;
					Send(mb, "Start");
				}
			}
			foreach (MonoBehaviour mb in behaviours) {
				if (mb.started && mb.gameObject.activeSelf) {
					Send(mb, "Update");
				}
			}
			foreach (MonoBehaviour mb in behaviours) {
				if (mb.gameObject.activeSelf) {
					mb.ResumeDue();
				}
			}
			Input.Clear();
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				Application.loadedLevelName = level;
				Console.WriteLine("[engine] level loaded: " + level);
				if (onLoadLevel != null) {
					onLoadLevel(level);
				}
			}
		}

		public static void Clear()
		{
			components.Clear();
			GameObject.all.Clear();
		}

		public static IEnumerable<GameObject> Objects()
		{
			return GameObject.all.ToArray();
		}

		public static Component[] Components(GameObject go)
		{
			return go.components.ToArray();
		}

		internal static void Send(MonoBehaviour mb, string message)
		{
			MethodInfo m = Method(mb.GetType(), message);
			if (m != null) {
				m.Invoke(mb, null);
			}
		}

		// The engine finds a script's messages and coroutines by name, private ones of base classes too.
		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = type; t != null && m == null; t = t.BaseType) {
					m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methods[key] = m;
			}
			return m;
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x - b.x, a.y - b.y);
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3(1f, 1f, 1f); } }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}

		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
		}
	}

	/// <summary>Holds the rotation as its euler angles: no quaternion arithmetic is called.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(Vector3 euler)
		{
			return new Quaternion { eulerAngles = euler };
		}
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	public enum KeyCode
	{
		Escape
	}

	/// <summary>The player's input; the host sets it for the next frame, after which it is released.</summary>
	public static class Input
	{
		static Touch[] touches = new Touch[0];
		static float scrollWheel;
		static List<KeyCode> keys = new List<KeyCode>();

		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch(int index)
		{
			return touches[index];
		}

		public static float GetAxis(string axisName)
		{
			return axisName == "Mouse ScrollWheel" ? scrollWheel : 0f;
		}

		public static bool GetKey(KeyCode key)
		{
			return keys.Contains(key);
		}

		public static void HoldKey(KeyCode key)
		{
			keys.Add(key);
		}

		public static void ScrollWheel(float amount)
		{
			scrollWheel = amount;
		}

		public static void PlaceTouches(params Touch[] placed)
		{
			touches = placed;
		}

		internal static void Clear()
		{
			touches = new Touch[0];
			scrollWheel = 0f;
			keys.Clear();
		}
	}

	/// <summary>Saved values, kept in memory for the life of the process.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			ints[key] = value;
		}

		public static void DeleteAll()
		{
			ints.Clear();
		}
	}

	public static class Application
	{
		public static string lastURL;
		public static string loadedLevelName;

		public static void OpenURL(string url)
		{
			lastURL = url;
			Console.WriteLine("[engine] open URL: " + url);
		}

		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("[log] " + message);
		}
	}

	public class AudioClip : Object
	{
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource : Component
	{
		public static AudioClip lastClip;

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			lastClip = clip;
			Console.WriteLine("[engine] play clip: " + clip.name);
		}
	}

	public class AnimationCurve
	{
	}

	public class WaitForSeconds
	{
		public float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Social
	{
		public static string lastReport;

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			lastReport = achievementID + " " + progress;
			Console.WriteLine("[engine] achievement progress: " + lastReport);
			// The callback always receives true in this stub, whereas in Unity the result depends
			// on the active social platform accepting the report.
			callback(true);
		}
	}
}
