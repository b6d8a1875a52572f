// Stand-in for the Unity engine (UnityEngine): the host side that the engine's player would be. It keeps the
// scene, runs the frame loop (Awake, OnEnable, Start, FixedUpdate, Update, coroutines, LateUpdate, OnGUI, the
// end-of-frame destroys and level loads) and is what the start program and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Host
	{
		/// <summary>The length of one frame, in seconds of game time at a time scale of 1.</summary>
		public const float FrameTime = 0.02f;

		internal static readonly List<GameObject> Objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, int> sceneIndex = new Dictionary<string, int>();
		static readonly Dictionary<int, Action> sceneBuilders = new Dictionary<int, Action>();
		static string pendingName;
		static int pendingIndex = -1;
		static bool levelPending;
		static float fixedTime;

		/// <summary>While true, new GameObjects are prefabs: kept out of the scene and not woken.</summary>
		public static bool BuildingPrefabs { get; private set; }
		public static bool HasQuit { get; internal set; }
		public static readonly List<string> Errors = new List<string>();
		public static readonly List<string> OpenedURLs = new List<string>();
		public static readonly List<string> Log = new List<string>();
		public static bool Quiet;
		public static string PrefsPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CarnivalShooter", "PlayerPrefs.txt");

		internal static void Write(string kind, object message)
		{
			string line = kind + message;
			Log.Add(line);
			if (!Quiet) Console.WriteLine(line);
		}

		/// <summary>Registers what Resources.Load(path) returns.</summary>
		public static void Resource(string path, Object asset) { Resources.assets[path] = asset; }

		/// <summary>A GameObject kept out of the scene, as a prefab or asset is: Instantiate makes live copies.</summary>
		public static GameObject Prefab(string name)
		{
			BuildingPrefabs = true;
			try { return new GameObject(name); } finally { BuildingPrefabs = false; }
		}

		/// <summary>Registers the builder of a scene under its name and its number in the build.</summary>
		public static void Scene(string name, int index, Action build)
		{
			if (name != null) sceneIndex[name] = index;
			sceneBuilders[index] = build;
		}

		/// <summary>Builds a scene now, as the player does for the first one.</summary>
		public static void LoadFirstScene(string name)
		{
			int index = sceneIndex.TryGetValue(name, out var i) ? i : 0;
			Application.loadedLevel = index;
			Application.loadedLevelName = name;
			if (sceneBuilders.TryGetValue(index, out var build) && build != null) build();
		}

		internal static void RequestLevel(string name, int index)
		{
			pendingName = name;
			pendingIndex = index;
			levelPending = true;
		}

		/// <summary>Clears the whole engine between runs: the scene, the assets, time, saved prefs read, and every stand-in's static state.</summary>
		public static void Reset()
		{
			foreach (var go in Objects) go.destroyed = true;
			Objects.Clear();
			coroutines.Clear();
			toDestroy.Clear();
			sceneIndex.Clear();
			sceneBuilders.Clear();
			levelPending = false;
			fixedTime = 0;
			HasQuit = false;
			Errors.Clear();
			OpenedURLs.Clear();
			Log.Clear();
			foreach (var t in typeof(Host).Assembly.GetTypes()) {
				MethodInfo m = t.GetMethod("ResetState", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if (m != null && !t.ContainsGenericParameters) m.Invoke(null, null);
			}
		}

		/// <summary>Runs frames for a span of game time (at a time scale of 1), or until Application.Quit.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames && !HasQuit; i++) Frame();
		}

		/// <summary>Runs frames until the condition holds or the span of game time has passed; tells whether it held.</summary>
		public static bool RunUntil(Func<bool> condition, float maxSeconds)
		{
			int frames = (int)Math.Round(maxSeconds / FrameTime);
			for (int i = 0; i < frames && !HasQuit; i++) {
				if (condition()) return true;
				Frame();
			}
			return condition();
		}

		/// <summary>One frame of the engine's loop.</summary>
		public static void Frame()
		{
			Time.frameCount++;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.BeginFrame();

			foreach (var mb in Scripts())
				if (!mb.started && Running(mb)) { mb.started = true; Call(mb, "Start"); }

			fixedTime += Time.deltaTime;
			while (Time.timeScale > 0 && fixedTime >= Time.fixedDeltaTime - 1e-6f) {
				fixedTime -= Time.fixedDeltaTime;
				foreach (var mb in Scripts()) if (mb.started && Running(mb)) Call(mb, "FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
			}

			foreach (var mb in Scripts()) if (mb.started && Running(mb)) Call(mb, "Update");
			foreach (var co in coroutines.ToArray()) {
				if (co.done || !co.owner || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
				if (co.Ready() && !Protect(co.Step)) co.done = true;
				if (co.done) coroutines.Remove(co);
			}
			foreach (var mb in Scripts()) if (mb.started && Running(mb)) Call(mb, "LateUpdate");
			foreach (var mb in Scripts()) if (mb.started && Running(mb)) Call(mb, "OnGUI");
			EndOfFrame();
		}

		static List<MonoBehaviour> Scripts()
		{
			var list = new List<MonoBehaviour>();
			foreach (var go in Objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (var c in go.components) if (c is MonoBehaviour mb && mb.awoken) list.Add(mb);
			return list;
		}

		static bool Running(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.live && mb.gameObject.activeInHierarchy; }

		static void EndOfFrame()
		{
			foreach (var entry in toDestroy.ToArray())
				if (entry.Value <= Time.time) { toDestroy.Remove(entry); if (entry.Key) DestroyNow(entry.Key); }
			if (!levelPending) return;
			levelPending = false;
			string name = pendingName;
			int index = pendingIndex;
			if (name != null) {
				if (!sceneIndex.TryGetValue(name, out index)) { index = -1; Debug.LogWarning("Level '" + name + "' is not registered with the host"); }
			} else {
				name = sceneIndex.FirstOrDefault(kv => kv.Value == index).Key ?? "";
			}
			var survivors = Objects.Where(g => !g.destroyed && g.transform.root.gameObject.keepOnLoad).ToList();
			foreach (var go in Objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToArray()) DestroyNow(go);
			Application.loadedLevel = index;
			Application.loadedLevelName = name;
			Debug.Log("Loaded level " + index + " \"" + name + "\"");
			if (sceneBuilders.TryGetValue(index, out var build) && build != null) build();
			foreach (var go in survivors)
				if (!go.destroyed) go.SendMessage("OnLevelWasLoaded", index, SendMessageOptions.DontRequireReceiver);
		}

		internal static void ScheduleDestroy(Object obj, float at) { toDestroy.Add(new KeyValuePair<Object, float>(obj, at)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj is GameObject go) {
				foreach (var g in go.Tree().Reverse().ToArray()) {
					if (g.destroyed) continue;
					if (g.live && g.activeInHierarchy) foreach (var c in g.components.ToArray()) Disable(c);
					foreach (var c in g.components.ToArray()) { if (c.awoken) Call(c, "OnDestroy"); c.destroyed = true; }
					g.destroyed = true;
					Objects.Remove(g);
				}
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
			} else if (obj is Transform t) {
				DestroyNow(t.gameObject);
			} else if (obj is Component c) {
				if (c.gameObject != null && c.gameObject.live && c.gameObject.activeInHierarchy) Disable(c);
				if (c.awoken) Call(c, "OnDestroy");
				c.destroyed = true;
				c.gameObject?.components.Remove(c);
			} else {
				obj.destroyed = true;
			}
		}

		/// <summary>Awake the first time, then OnEnable when the script is enabled.</summary>
		internal static void Enable(Component c)
		{
			if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
			if (c is Behaviour b && b.enabled && !c.destroyed) Call(c, "OnEnable");
		}

		internal static void Disable(Component c)
		{
			if (c.awoken && c is Behaviour b && b.enabled) Call(c, "OnDisable");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine(owner, routine);
			coroutines.Add(co);
			if (!Protect(co.Step)) co.done = true;
			if (co.done) coroutines.Remove(co);
			return co;
		}

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>The script's method of that name, of any access, that takes no argument or the one given.</summary>
		internal static MethodInfo FindMethod(Type type, string name, object value, bool hasValue)
		{
			string key = type.FullName + "|" + name + "|" + (hasValue ? value?.GetType().FullName ?? "null" : "-");
			if (methods.TryGetValue(key, out var found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				var candidates = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name).ToList();
				found = candidates.FirstOrDefault(m => m.GetParameters().Length == 1 && hasValue && Fits(value, m.GetParameters()[0].ParameterType))
					?? candidates.FirstOrDefault(m => m.GetParameters().Length == 0)
					?? candidates.FirstOrDefault(m => m.GetParameters().Length == 1 && !hasValue);
			}
			methods[key] = found;
			return found;
		}

		static bool Fits(object value, Type t)
		{
			if (value == null) return !t.IsValueType;
			if (t.IsInstanceOfType(value)) return true;
			return value is IConvertible && (t.IsPrimitive || t.IsEnum);
		}

		internal static object Arg(object value, Type t)
		{
			if (value == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t.IsInstanceOfType(value)) return value;
			if (t.IsEnum) return Enum.ToObject(t, value);
			return Convert.ChangeType(value, t, System.Globalization.CultureInfo.InvariantCulture);
		}

		/// <summary>Sends one of the engine's messages (Awake, Start, Update, ...) to a script that declares it.</summary>
		static void Call(Component c, string message)
		{
			if (!(c is MonoBehaviour mb)) return;
			MethodInfo m = FindMethod(c.GetType(), message, null, false);
			if (m != null && m.GetParameters().Length == 0) Invoke(mb, m, null);
		}

		/// <summary>Calls a script's method; one that yields starts as a coroutine; what it throws is logged, as the engine does.</summary>
		internal static void Invoke(MonoBehaviour target, MethodInfo m, object[] args)
		{
			Protect(() => {
				object result = m.Invoke(target, args);
				if (result is IEnumerator routine) target.StartCoroutine(routine);
			});
		}

		static bool Protect(Action action)
		{
			try { action(); return true; }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) when (!(e is OutOfMemoryException)) { Debug.LogException(e); }
			return false;
		}
	}
}
