// Stand-in for the Unity engine's player loop, and the one host-facing class: the host registers
// scene builders and Resources prefabs, sets the mouse and steps the loop (0.02 s a step).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float Step = 0.02f;
		internal class Pending { public MonoBehaviour owner; public string method; public float due; public Action action; }

		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<Component> attached = new List<Component>();
		internal static List<Pending> invokes = new List<Pending>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static bool building;
		static string sceneToLoad;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static string CurrentScene { get; private set; }
		public static IEnumerable<GameObject> Roots { get { return roots.ToList(); } }

		/// <summary>Registers the builder that makes a scene's objects, as its scene file would.</summary>
		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }
		public static void RegisterResource(string name, Object asset) { resources[name] = asset; }

		/// <summary>Turns a built hierarchy into an asset: it never runs, only its copies do.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			roots.Remove(go);
			MarkAsset(go);
			return go;
		}
		static void MarkAsset(GameObject go)
		{
			go.isAsset = true;
			foreach (Transform c in go.transform.children) { MarkAsset(c.gameObject); }
		}

		/// <summary>Drops the current scene and builds the named one; Awake and OnEnable run once it is built.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in roots.ToList()) { DestroyNow(go); }
			roots.Clear();
			invokes.Clear();
			coroutines.Clear();
			CurrentScene = name;
			building = true;
			try { scenes[name](); }
			finally { building = false; }
			foreach (GameObject go in roots.ToList()) { Refresh(go); }
		}
		internal static void RequestScene(string name) { sceneToLoad = name; }

		public static void SetMouse(bool held, float x, float y)
		{
			Input.held = held;
			Input.mousePosition = new Vector3(x, y, 0);
		}

		/// <summary>Runs action after seconds of game time (service stand-ins use it).</summary>
		public static void After(float seconds, Action action)
		{
			invokes.Add(new Pending { due = Time.time + seconds, action = action });
		}

		public static void Run(float seconds)
		{
			int steps = (int)Math.Round(seconds / Step);
			for (int i = 0; i < steps; i++) { StepOnce(); }
		}

		public static void StepOnce()
		{
			Time.time += Step;
			Input.NextStep();
			foreach (MonoBehaviour b in Live()) {
				if (!b.started && b.live) { b.started = true; Call(b, "Start", null, false); }
			}
			foreach (MonoBehaviour b in Live()) { if (b.live && b.started) { Call(b, "FixedUpdate", null, false); } }
			Physics2D.Simulate();
			foreach (MonoBehaviour b in Live()) { if (b.live && b.started) { Call(b, "Update", null, false); } }
			foreach (Pending p in invokes.Where(p => p.due <= Time.time + 0.0001f).OrderBy(p => p.due).ToList()) {
				if (!invokes.Remove(p)) { continue; }
				if (p.action != null) { p.action(); }
				else if (!p.owner.destroyed) { Call(p.owner, p.method, null, false); }
			}
			foreach (Coroutine c in coroutines.ToList()) {
				if (c.owner.destroyed || !c.routine.MoveNext()) { coroutines.Remove(c); }
			}
			foreach (Object o in destroyQueue.ToList()) { DestroyNow(o); }
			destroyQueue.Clear();
			if (sceneToLoad != null) {
				string s = sceneToLoad;
				sceneToLoad = null;
				LoadScene(s);
			}
		}

		static List<MonoBehaviour> Live()
		{
			return attached.OfType<MonoBehaviour>().Where(b => b.live).ToList();
		}

		internal static void Attach(Component c) { attached.Add(c); }

		/// <summary>Runs Awake/OnEnable or OnDisable for every behaviour under go whose liveness changed.</summary>
		internal static void Refresh(GameObject go)
		{
			if (building) { return; }
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToList()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.destroyed) { continue; }
				bool shouldLive = active && b.enabled;
				if (shouldLive && !b.live) {
					if (!b.awoken) { b.awoken = true; Call(b, "Awake", null, false); }
					if (!go.activeInHierarchy || !b.enabled) { continue; }
					b.live = true;
					Call(b, "OnEnable", null, false);
				} else if (!shouldLive && b.live) {
					b.live = false;
					Call(b, "OnDisable", null, false);
				}
			}
			foreach (Transform child in go.transform.children.ToList()) { Refresh(child.gameObject); }
		}

		internal static void DestroyNow(Object o)
		{
			if (o == null) { return; }
			GameObject go = o as GameObject;
			if (go != null) {
				go.activeFlag = false;
				Refresh(go);
				foreach (Transform child in go.transform.children.ToList()) { DestroyNow(child.gameObject); }
				foreach (Component c in go.components) { c.destroyed = true; attached.Remove(c); }
				if (go.transform.parent != null) { go.transform.parent.children.Remove(go.transform); }
				roots.Remove(go);
				go.destroyed = true;
				return;
			}
			Component comp = o as Component;
			if (comp != null) {
				MonoBehaviour b = comp as MonoBehaviour;
				if (b != null && b.live) { b.live = false; Call(b, "OnDisable", null, false); }
				comp.gameObject.components.Remove(comp);
				attached.Remove(comp);
			}
			o.destroyed = true;
		}

		/// <summary>Calls a method by name on a behaviour, private too, as Unity's messages do.</summary>
		internal static void Call(MonoBehaviour b, string name, object value, bool withValue)
		{
			string key = b.GetType().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				m = null;
				for (Type t = b.GetType(); t != null && m == null; t = t.BaseType) {
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= 1)
						.OrderByDescending(x => x.GetParameters().Length == (withValue ? 1 : 0)).FirstOrDefault();
				}
				methods[key] = m;
			}
			if (m == null) { return; }
			object[] args = new object[0];
			if (m.GetParameters().Length == 1) {
				Type p = m.GetParameters()[0].ParameterType;
				args = new object[] { value == null ? null : (p.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p)) };
			}
			try { m.Invoke(b, args); }
			catch (TargetInvocationException e) {
				Console.WriteLine("Exception in " + b.GetType().Name + "." + name + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace);
			}
		}
	}

	public static class Time
	{
		public static float time;
		public static float deltaTime { get { return Engine.Step; } }
		public static float fixedDeltaTime { get { return Engine.Step; } }
	}

	public enum RuntimePlatform { LinuxEditor, LinuxPlayer, IPhonePlayer, Android }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch { public Vector2 position; public TouchPhase phase; }

	public static class Input
	{
		internal static bool held, wasHeld, down, up;
		public static Vector3 mousePosition;
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return new Touch[0]; } }
		internal static void NextStep()
		{
			down = held && !wasHeld;
			up = !held && wasHeld;
			wasHeld = held;
		}
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxEditor; } }
		public static int targetFrameRate = -1;
		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
		public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
	}

	public static class QualitySettings { public static int vSyncCount = 1; }

	public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }

	public static class Resources
	{
		public static Object Load(string name) { Object o; return Engine.resources.TryGetValue(name, out o) ? o : null; }
		public static void UnloadUnusedAssets() { }
	}

	/// <summary>Integers kept in a plain text file (PLAYERPREFS, else playerprefs.txt), one key=value a line.</summary>
	public static class PlayerPrefs
	{
		static string Path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt"; } }
		static Dictionary<string, int> Read()
		{
			Dictionary<string, int> d = new Dictionary<string, int>();
			if (System.IO.File.Exists(Path)) {
				foreach (string line in System.IO.File.ReadAllLines(Path)) {
					int eq = line.IndexOf('=');
					if (eq > 0) { d[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1)); }
				}
			}
			return d;
		}
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { int v; return Read().TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> d = Read();
			d[key] = value;
			System.IO.File.WriteAllLines(Path, d.Select(p => p.Key + "=" + p.Value));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>Loads at the end of the current step, as Unity does.</summary>
		public static void LoadScene(string name) { Engine.RequestScene(name); }
	}
}
