// Stand-in for the Unity engine (not rebuilt): the player loop on game time, scene loading,
// and what the host (the scene files' part) sets and reads back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		/// <summary>
		/// Every Frame advances game time by exactly 0.02 s and broadcasts FixedUpdate exactly
		/// once, so deltaTime stays constant. In Unity, frame time varies with the device, and
		/// FixedUpdate may run zero or several times in a frame.
		/// </summary>
		public const float frameTime = 0.02f;

		internal static readonly List<GameObject> Objects = new List<GameObject>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneNames = new List<string>();
		static readonly List<(double at, MonoBehaviour mb, string name)> invokes = new List<(double at, MonoBehaviour mb, string name)>();
		static readonly List<KeyValuePair<double, Object>> destroys = new List<KeyValuePair<double, Object>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string pendingLevel;
		static bool building;

		internal static double time, levelLoadTime;
		internal static int frameCount;
		internal static float deltaTime = frameTime;
		internal static string loadedLevelName = string.Empty;

		// Sounds, music, links and log lines since the host last cleared it.
		public static readonly List<string> Output = new List<string>();
		public static bool QuitRequested;

		public static void AddScene(string name, Action build) {
			if (!scenes.ContainsKey(name)) sceneNames.Add(name);
			scenes[name] = build;
		}

		// Forgets every object and all time, as a new start of the program does.
		public static void Reset(int seed) {
			foreach (GameObject go in Objects.ToArray()) {
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			Objects.Clear();
			invokes.Clear();
			destroys.Clear();
			Output.Clear();
			pendingLevel = null;
			QuitRequested = false;
			time = levelLoadTime = 0;
			frameCount = 0;
			loadedLevelName = string.Empty;
			Random.InitState(seed);
			Input.ClearTouch();
			Input.acceleration = Vector3.zero;
			Physics.Reset();
			PlayerPrefs.Load();
		}

		public static void Start(string scene) { Load(scene, false); }

		internal static void LoadLevel(string name) { pendingLevel = name; }

		public static void Frame() {
			time += frameTime;
			frameCount++;
			foreach (MonoBehaviour mb in Live()) {
				if (!mb.started) {
					mb.started = true;
					Call(mb, "Start");
				}
			}
			deltaTime = frameTime;
			Broadcast("FixedUpdate");
			Physics.Step(frameTime);
			Broadcast("Update");
			RunInvokes();
			foreach (GameObject go in Objects.ToArray()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray()) {
					var mb = c as MonoBehaviour;
					if (mb == null) continue;
					foreach (Coroutine co in mb.coroutines.ToArray()) {
						if (co.lastFrame < frameCount && time >= co.waitUntil - 1e-4) Step(co);
					}
				}
			}
			Broadcast("LateUpdate");
			GUI.BeginFrame();
			Broadcast("OnGUI");
			GUI.EndFrame();
			EndOfFrame();
		}

		// Sends OnApplicationQuit to every script and keeps the PlayerPrefs, as Unity does at quit.
		public static void Quit() {
			foreach (MonoBehaviour mb in Live()) Call(mb, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		static MonoBehaviour[] Live() {
			return Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().Where(mb => mb.enabled && mb.awoken).ToArray();
		}

		static void Broadcast(string message) {
			foreach (MonoBehaviour mb in Live()) {
				if (mb.started && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, message);
			}
		}

		static void RunInvokes() {
			for (int i = 0; i < invokes.Count; i++) {
				if (invokes[i].at > time + 1e-4) continue;
				var (_, mb, name) = invokes[i];
				invokes.RemoveAt(i);
				i--;
				if (mb && !Call(mb, name)) {
					Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called.");
				}
			}
		}

		internal static void AddInvoke(MonoBehaviour mb, string name, float delay) {
			invokes.Add((time + delay, mb, name));
		}

		internal static void Step(Coroutine co) {
			co.lastFrame = frameCount;
			bool more;
			try {
				more = co.routine.MoveNext();
			} catch (Exception e) {
				LogException(e);
				more = false;
			}
			if (!more) {
				co.owner.coroutines.Remove(co);
				return;
			}
			// Only WaitForSeconds delays a coroutine here. Any other yielded value, such as a
			// nested Coroutine or WaitForEndOfFrame, resumes it on the next frame. Unity instead
			// waits for the nested coroutine to finish, or for the end of the frame.
			var wait = co.routine.Current as WaitForSeconds;
			co.waitUntil = wait == null ? time : time + wait.seconds;
		}

		// Calls a script's message (private ones too); false when the script has none.
		internal static bool Call(MonoBehaviour mb, string name, params object[] args) {
			string key = mb.GetType().FullName + "." + name + "/" + args.Length;
			MethodInfo method;
			if (!methods.TryGetValue(key, out method)) {
				for (Type t = mb.GetType(); t != null && method == null; t = t.BaseType) {
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
				}
				methods[key] = method;
			}
			if (method == null) return false;
			try {
				var routine = method.Invoke(mb, args) as IEnumerator;
				if (routine != null) mb.StartCoroutine(routine);
			} catch (TargetInvocationException e) {
				LogException(e.InnerException);
			}
			return true;
		}

		static void LogException(Exception e) {
			string[] stack = (e.StackTrace ?? string.Empty).Split('\n');
			Output.Add("exception: " + e.GetType().Name + ": " + e.Message + " " + stack[0].Trim());
		}

		internal static void Add(GameObject go) { Objects.Add(go); }

		internal static void Added(Component c) {
			if (!building && c is MonoBehaviour && c.gameObject.activeInHierarchy) Wake((MonoBehaviour)c);
		}

		static IEnumerable<GameObject> Tree(GameObject go) {
			yield return go;
			foreach (Transform child in go.transform.children.ToArray()) {
				foreach (GameObject g in Tree(child.gameObject)) yield return g;
			}
		}

		// Awake (once) and OnEnable for every active script under root.
		internal static void Wake(GameObject root) {
			foreach (GameObject go in Tree(root).ToArray()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray()) {
					if (c is MonoBehaviour) Wake((MonoBehaviour)c);
				}
			}
		}

		static void Wake(MonoBehaviour mb) {
			if (!mb.awoken) {
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && !mb.destroyed) Call(mb, "OnEnable");
		}

		internal static void ActivationChanged(GameObject root, bool nowActive) {
			if (nowActive) {
				Wake(root);
				return;
			}
			foreach (GameObject go in Tree(root).ToArray()) {
				if (!go.activeSelf) continue;
				foreach (Component c in go.components.ToArray()) {
					var mb = c as MonoBehaviour;
					if (mb == null) continue;
					mb.coroutines.Clear();
					if (mb.enabled && mb.awoken) Call(mb, "OnDisable");
				}
			}
		}

		internal static void EnabledChanged(MonoBehaviour mb, bool on) {
			if (!mb.awoken) return;
			Call(mb, on ? "OnEnable" : "OnDisable");
		}

		internal static void Destroy(Object obj, float delay) {
			if (!obj) return;
			destroys.Add(new KeyValuePair<double, Object>(time + delay, obj));
		}

		/// <summary>
		/// Destroying a script here sends it OnDisable but not OnDestroy, unlike Unity, which calls
		/// OnDestroy on an awoken script it destroys.
		/// </summary>
		static void DestroyNow(Object obj) {
			if (obj.destroyed) return;
			var go = obj as GameObject;
			if (go == null) {
				var c = (Component)obj;
				var mb = c as MonoBehaviour;
				if (mb != null && mb.enabled && mb.awoken && c.gameObject.activeInHierarchy) Call(mb, "OnDisable");
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			foreach (GameObject g in Tree(go).ToArray()) {
				bool wasActive = g.activeInHierarchy;
				foreach (Component c in g.components.ToArray()) {
					var mb = c as MonoBehaviour;
					if (mb != null && wasActive && mb.enabled && mb.awoken) Call(mb, "OnDisable");
				}
			}
			foreach (GameObject g in Tree(go).ToArray()) {
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				Objects.Remove(g);
			}
			go.transform.SetParent(null);
		}

		static void EndOfFrame() {
			foreach (var pair in destroys.ToArray()) {
				if (pair.Key > time + 1e-4) continue;
				destroys.Remove(pair);
				DestroyNow(pair.Value);
			}
			if (pendingLevel != null) {
				string name = pendingLevel;
				pendingLevel = null;
				Load(name, true);
			}
		}

		static void Load(string name, bool sendLoaded) {
			Action build;
			if (!scenes.TryGetValue(name, out build)) {
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in Objects.ToArray()) {
				if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			}
			var before = new HashSet<GameObject>(Objects);
			building = true;
			try {
				build();
			} finally {
				building = false;
			}
			loadedLevelName = name;
			levelLoadTime = time;
			foreach (GameObject go in Objects.ToArray()) {
				if (!before.Contains(go) && go.transform.parent == null) Wake(go);
			}
			if (!sendLoaded) return;
			foreach (MonoBehaviour mb in Live()) Call(mb, "OnLevelWasLoaded", sceneNames.IndexOf(name));
		}
	}
}
