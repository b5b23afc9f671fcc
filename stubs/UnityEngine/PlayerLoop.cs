// Stand-in for Unity's engine: the player loop that runs the scripts, levels built by code, time, screen, input and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// What Unity's player does between frames; the host (UnityPlayer, the tests) drives it.
	public static class PlayerLoop
	{
		public const float frameTime = 0.02f;
		public static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		public static readonly List<string> log = new List<string>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		private static List<Component> awakeQueue;
		private static string levelToLoad;
		private static float levelLoadTime;

		public static void Start(string firstLevel, string prefsFile = null, int width = 800, int height = 480)
		{
			objects = new List<GameObject>();
			destroyQueue.Clear();
			log.Clear();
			Screen.width = width;
			Screen.height = height;
			Time.time = Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.touches = new Touch[0];
			Input.keys.Clear();
			Input.acceleration = Vector3.zero;
			GUI.Reset();
			PlayerPrefs.Load(prefsFile);
			Application.LoadLevel(firstLevel);
			Load();
		}

		// Marks a game object built by a level as a prefab: not in the scene, only a source for Instantiate.
		public static GameObject Prefab(GameObject go)
		{
			go.isPrefab = true;
			awakeQueue?.RemoveAll(c => c.gameObject == go);
			foreach (Transform child in go.transform.children) Prefab(child.gameObject);
			return go;
		}

		public static void Frame()
		{
			foreach (Behaviour b in Live().Where(b => b.enabled && !b.started).ToList())
			{
				if (!b.enabled || !b) continue;
				b.started = true;
				Call(b, "Start");
			}
			// FixedUpdate runs once per frame whenever timeScale is above 0; Unity runs it as many
			// times as fixed steps fit in the scaled time passed, so a timeScale below 1 makes it
			// rarer there.
			if (Time.timeScale > 0) Each("FixedUpdate");
			Each("Update");
			GUI.BeginFrame();
			// OnGUI is called once per frame; Unity calls it once for each GUI event, layout and
			// repaint included, often several times a frame.
			Each("OnGUI");
			GUI.EndFrame();
			foreach (Object o in destroyQueue.ToList()) Remove(o);
			destroyQueue.Clear();
			if (levelToLoad != null) Load();
			// deltaTime is always frameTime times timeScale rather than measured time, for example
			// 0.02 s at timeScale 1 and 0 when paused.
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Max(1, Mathf.RoundToInt(seconds / frameTime)); i++) Frame();
		}

		public static void Quit() { PlayerPrefs.Save(); }

		internal static void Added(Component c)
		{
			if (c.gameObject.isPrefab) return;
			if (awakeQueue != null) awakeQueue.Add(c);
			else Wake(c);
		}

		private static void Wake(Component c)
		{
			Call(c, "Awake");
			if (c is Behaviour b && b.enabled) Call(c, "OnEnable");
		}

		internal static void RequestLevel(string name) { levelToLoad = name; }
		internal static bool Loading { get { return levelToLoad != null; } }

		private static void Load()
		{
			string name = levelToLoad;
			levelToLoad = null;
			foreach (GameObject go in objects.Where(o => o && !o.transform.root.gameObject.keptOnLoad).ToList()) Remove(go);
			Application.loadedLevelName = name;
			levelLoadTime = Time.time;
			awakeQueue = new List<Component>();
			levels[name]();
			List<Component> built = awakeQueue;
			awakeQueue = null;
			foreach (Component c in built) if (c) Wake(c);
		}

		internal static float TimeSinceLevelLoad { get { return Time.time - levelLoadTime; } }

		private static IEnumerable<Behaviour> Live()
		{
			return objects.Where(o => o && !o.isPrefab).SelectMany(o => o.components).OfType<Behaviour>();
		}

		private static void Each(string method)
		{
			foreach (Behaviour b in Live().Where(b => b.started).ToList())
				if (b && b.enabled) Call(b, method);
		}

		/// <summary>
		/// Removal calls no OnDisable or OnDestroy on the components, which Unity calls on
		/// destroyed scripts.
		/// </summary>
		private static void Remove(Object o)
		{
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) Remove(child.gameObject);
				foreach (Component c in go.components) c.destroyed = true;
				go.transform.parent = null;
				objects.Remove(go);
			}
			else if (o is Component c) c.gameObject.components.Remove(c);
			o.destroyed = true;
		}

		internal static void Call(Component c, string method)
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null) Call(c, m, null);
		}

		// An exception in a script is logged and the loop goes on, as in Unity.
		internal static void Call(Component c, MethodInfo m, object[] args)
		{
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.Log("Exception: " + e.InnerException); }
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static bool isLoadingLevel { get { return PlayerLoop.Loading; } }
		public static void LoadLevel(string name) { PlayerLoop.RequestLevel(name); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; }
		public static float timeSinceLevelLoad { get { return PlayerLoop.TimeSinceLevelLoad; } }
	}

	public static class Screen
	{
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public float deltaTime;
		public TouchPhase phase;
	}

	// Set by the host: the keys held, the fingers on the screen and the device's tilt.
	public static class Input
	{
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { PlayerLoop.log.Add(message == null ? "Null" : message.ToString()); }
	}

	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		private static string file;

		internal static void Load(string path)
		{
			file = path;
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t');
				values[parts[1]] = parts[0] == "i" ? (object)int.Parse(parts[2]) : parts[2];
			}
		}

		public static void Save()
		{
			if (file != null)
				File.WriteAllLines(file, values.Select(v => (v.Value is int ? "i" : "s") + "\t" + v.Key + "\t" + v.Value));
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
	}
}
