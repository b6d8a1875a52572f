// Stand-in for the Unity engine (UnityEngine): the object model (Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour), coroutines, Time, Application, Resources, PlayerPrefs and Debug. Nothing is drawn;
// the frame loop that drives it is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName() { return objectName; }
		internal virtual void SetName(string value) { objectName = value; }

		/// <summary>Called on a component's clone right after Instantiate copied it, so it can copy what it must not share.</summary>
		protected internal virtual void OnCloned() { }

		/// <summary>
		/// Gives the short class name, as in "Player (GameObject)"; Unity writes the full type
		/// name, as in "Player (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && !this; }
		public override int GetHashCode() { return base.GetHashCode(); }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object exists) { return !IsNull(exists); }
		public static bool operator ==(Object x, Object y)
		{
			if (IsNull(x) || IsNull(y)) return IsNull(x) && IsNull(y);
			return ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if (obj) Host.ScheduleDestroy(obj, Time.time + t); }
		public static void DestroyObject(Object obj) { Destroy(obj, 0); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// For a child object, this stub keeps the child's whole root tree across level loads;
			// Unity applies DontDestroyOnLoad only to root objects and logs a warning for a child.
			if (go) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, null); }

		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) {
				var copy = (Object)original.MemberwiseClone();
				copy.destroyed = false;
				copy.OnCloned();
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, map);
			clone.name = source.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
			if (position.HasValue) clone.transform.position = position.Value;
			if (rotation.HasValue) clone.transform.rotation = rotation.Value;
			if (!Host.BuildingPrefabs) clone.Register();
			return original is Component ? map[original] : clone;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name, false);
			go.tag = source.tag;
			go.layer = source.layer;
			go.activeSelfValue = source.activeSelfValue;
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.CopyLocal(source.transform);
			foreach (var comp in source.components) {
				if (comp is Transform) continue;
				Component c = CloneComponent(comp);
				c.gameObject = go;
				go.components.Add(c);
				map[comp] = c;
			}
			foreach (Transform child in source.transform.children) {
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.parentTransform = go.transform;
				go.transform.children.Add(cc.transform);
			}
			return go;
		}

		static readonly Assembly engine = typeof(Object).Assembly;

		/// <summary>
		/// The engine's own components are copied whole; the game's scripts are made new (so their private
		/// fields start from their initializers, as in the engine) and get their serialized fields copied.
		/// </summary>
		static Component CloneComponent(Component comp)
		{
			Component c;
			if (comp.GetType().Assembly == engine) {
				c = (Component)comp.MemberwiseClone();
			} else {
				c = (Component)Activator.CreateInstance(comp.GetType(), true);
				foreach (FieldInfo f in SerializedFields(comp.GetType())) {
					object v = f.GetValue(comp);
					if (v is Array a) v = a.Clone();
					else if (v is IList l && v.GetType().IsGenericType) v = Activator.CreateInstance(v.GetType(), l);
					// A plain serializable class held in a field is shared between the original
					// and the clone here, and so are the elements of copied arrays and lists.
					// Unity's Instantiate gives the clone its own copies of such serialized
					// objects.
					f.SetValue(c, v);
				}
				// The engine keeps a script's enabled box with the prefab.
				if (comp is Behaviour b && !b.enabled) ((Behaviour)c).enabled = false;
			}
			c.destroyed = false;
			c.awoken = c.started = false;
			c.OnCloned();
			return c;
		}

		static readonly Dictionary<Type, FieldInfo[]> serializedFields = new Dictionary<Type, FieldInfo[]>();
		internal static FieldInfo[] SerializedFields(Type t)
		{
			if (!serializedFields.TryGetValue(t, out var fields)) {
				fields = AllFields(t).Where(f => !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized
					&& (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType)).ToArray();
				serializedFields[t] = fields;
			}
			return fields;
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			// Any struct counts as serializable here. Unity serializes only its own structs and
			// those marked [Serializable].
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)
				|| (t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t));
		}

		internal static IEnumerable<FieldInfo> AllFields(Type t)
		{
			for (; t != null && t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		/// <summary>Points the clone's references into the copied hierarchy at the copies.</summary>
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in AllFields(c.GetType())) {
				if (f.IsStatic || f.IsInitOnly || f.DeclaringType == typeof(Component)) continue;
				object v = f.GetValue(c);
				if (v is Object o) {
					if (map.TryGetValue(o, out var m)) f.SetValue(c, m);
				} else if (v is Object[] arr) {
					for (int i = 0; i < arr.Length; i++)
						if ((object)arr[i] != null && map.TryGetValue(arr[i], out var m)) arr[i] = m;
				} else if (v is IList list && v.GetType().IsGenericType && typeof(Object).IsAssignableFrom(v.GetType().GetGenericArguments()[0])) {
					for (int i = 0; i < list.Count; i++)
						if (list[i] is Object e && map.TryGetValue(e, out var m)) list[i] = m;
				}
			}
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (var go in GameObject.Live) { var c = go.GetComponent(typeof(T)); if (c) return (T)(Object)c; }
			return null;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool live;
		internal bool keepOnLoad;
		public int layer;
		public string tag = "Untagged";
		readonly Transform transformValue;

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool register)
		{
			this.name = name;
			transformValue = new Transform();
			transformValue.gameObject = this;
			components.Add(transformValue);
			if (register && !Host.BuildingPrefabs) Register();
		}

		public Transform transform { get { return transformValue; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy { get { return activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>Every live object in the scene that is active in the hierarchy.</summary>
		internal static IEnumerable<GameObject> Live { get { return Host.Objects.Where(g => !g.destroyed && g.activeInHierarchy); } }

		/// <summary>Puts the object and its children into the scene and wakes their components.</summary>
		internal void Register()
		{
			foreach (var go in Tree()) { go.live = true; Host.Objects.Add(go); }
			if (activeInHierarchy) Wake();
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in transform.children.ToArray())
				foreach (var go in child.gameObject.Tree()) yield return go;
		}

		void Wake()
		{
			foreach (var go in Tree().ToArray()) {
				if (!go.activeInHierarchy) continue;
				foreach (var c in go.components.ToArray()) Host.Enable(c);
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfValue == value) return;
			if (!value && live && activeInHierarchy)
				foreach (var go in Tree().ToArray())
					foreach (var c in go.components.ToArray()) Host.Disable(c);
			activeSelfValue = value;
			if (value && live && activeInHierarchy) Wake();
		}

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.requiredComponent != null && GetComponent(r.requiredComponent) == null) AddComponent(r.requiredComponent);
			var c = (Component)Activator.CreateInstance(componentType, true);
			c.gameObject = this;
			components.Add(c);
			if (live && activeInHierarchy) Host.Enable(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		/// <summary>By the name of the component's class or of one of its bases.</summary>
		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => {
				for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type) return !c.destroyed;
				return false;
			});
		}
		public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
		public Component GetComponentInChildren(Type type) { return Tree().Where(g => g.activeInHierarchy).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null); }
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			return Tree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents(type)).ToArray();
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren(typeof(T)).Cast<T>().ToArray(); }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver, false); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver, true); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options, false); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { SendMessage(methodName, value, options, true); }

		/// <summary>Calls the method of that name on every script of the object; one that yields runs as a coroutine.</summary>
		void SendMessage(string methodName, object value, SendMessageOptions options, bool hasValue)
		{
			bool received = false;
			foreach (var c in components.ToArray()) {
				if (!(c is MonoBehaviour mb) || c.destroyed) continue;
				MethodInfo m = Host.FindMethod(c.GetType(), methodName, hasValue ? value : null, hasValue);
				if (m == null) continue;
				received = true;
				Host.Invoke(mb, m, m.GetParameters().Length == 1 ? new[] { Host.Arg(value, m.GetParameters()[0].ParameterType) } : null);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name + "!");
		}

		/// <summary>
		/// Matches only a plain name against active objects. Unity also takes a path such as
		/// "Parent/Child", which finds nothing here unless an object's name contains that slash.
		/// </summary>
		public static GameObject Find(string name) { return Live.FirstOrDefault(g => g.name == name); }
		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return Live.FirstOrDefault(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Live.Where(g => g.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		GameObject owner;
		internal bool awoken, started;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner == null ? null : owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		internal override string GetName() { return owner == null ? base.GetName() : owner.name; }
		internal override void SetName(string value) { if (owner == null) base.SetName(value); else owner.name = value; }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type t) { return owner.GetComponentsInChildren(t); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }

		public Animation animation { get { return owner.animation; } }
		public AudioSource audio { get { return owner.audio; } }
		public Collider collider { get { return owner.collider; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Renderer renderer { get { return owner.renderer; } }
		public GUITexture guiTexture { get { return owner.guiTexture; } }
		public GUIText guiText { get { return owner.guiText; } }
		public Camera camera { get { return owner.camera; } }

		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;
		public bool enabled
		{
			get { return enabledValue; }
			set {
				if (enabledValue == value) return;
				bool running = gameObject != null && gameObject.live && gameObject.activeInHierarchy;
				if (!value && running) Host.Disable(this);
				enabledValue = value;
				if (value && running) Host.Enable(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPositionValue;
		Quaternion localRotationValue = Quaternion.identity;
		Vector3 localScaleValue = Vector3.one;

		internal void CopyLocal(Transform t)
		{
			localPositionValue = t.localPositionValue;
			localRotationValue = t.localRotationValue;
			localScaleValue = t.localScaleValue;
		}

		public Vector3 localPosition { get { return localPositionValue; } set { localPositionValue = value; } }
		public Quaternion localRotation { get { return localRotationValue; } set { localRotationValue = value; } }
		public Vector3 localScale { get { return localScaleValue; } set { localScaleValue = value; } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPositionValue : parentTransform.TransformPoint(localPositionValue); }
			set { localPositionValue = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotationValue : parentTransform.rotation * localRotationValue; }
			set { localRotationValue = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}
		public Vector3 lossyScale { get { return parentTransform == null ? localScaleValue : Vector3.Scale(parentTransform.lossyScale, localScaleValue); } }

		public Vector3 up { get { return rotation * Vector3.up; } set { rotation = Quaternion.FromToRotation(Vector3.up, value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } set { rotation = Quaternion.FromToRotation(Vector3.right, value); } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 d = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : d.x / s.x, s.y == 0 ? 0 : d.y / s.y, s.z == 0 ? 0 : d.z / s.z);
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.Euler(eulerAngles);
			else rotation = Quaternion.Euler(eulerAngles) * rotation;
		}

		/// <summary>Setting the parent keeps the world position and rotation, as in the engine.</summary>
		public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
		public void SetParent(Transform value, bool worldPositionStays)
		{
			if (ReferenceEquals(value, parentTransform)) return;
			Vector3 p = position; Quaternion r = rotation; Vector3 s = lossyScale;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
			if (worldPositionStays) {
				position = p; rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScaleValue = new Vector3(ps.x == 0 ? s.x : s.x / ps.x, ps.y == 0 ? s.y : s.y / ps.y, ps.z == 0 ? s.z : s.z / ps.z);
			}
			if (value != null && value.gameObject.live && !gameObject.live) gameObject.Register();
		}
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Searches only direct children, by exact name. Unity's Transform.Find also takes a path
		/// such as "Arm/Hand".
		/// </summary>
		public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingOn;
		internal float resumeAt;
		internal int lastFrame = -1;
		internal bool done;
		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

		internal bool Ready()
		{
			if (lastFrame == Time.frameCount) return false;
			if (waitingOn is WaitForSeconds) return Time.time >= resumeAt;
			if (waitingOn is Coroutine c) return c.done;
			return true;
		}

		/// <summary>Runs the routine to its next yield; a yielded IEnumerator runs nested, at once.</summary>
		internal void Step()
		{
			lastFrame = Time.frameCount;
			while (stack.Count > 0) {
				IEnumerator top = stack.Peek();
				if (!top.MoveNext()) { stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				waitingOn = y;
				if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
				return;
			}
			done = true;
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get; internal set; }
		internal static void ResetState() { time = 0; deltaTime = 0; fixedDeltaTime = 0.02f; timeScale = 1; frameCount = 0; }
	}

	public static class Application
	{
		public static bool isEditor { get; internal set; }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// A fixed value that only the host changes; Unity reports the device's real network state.
		/// </summary>
		public static NetworkReachability internetReachability { get; internal set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static void LoadLevel(string name) { Host.RequestLevel(name, -1); }
		public static void LoadLevel(int index) { Host.RequestLevel(null, index); }
		/// <summary>
		/// Quit only logs and sets Host.HasQuit, and OpenURL only logs and records the link. Unity
		/// ends the player and opens the link.
		/// </summary>
		public static void Quit() { Debug.Log("Application.Quit"); Host.HasQuit = true; }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); Host.OpenedURLs.Add(url); }
		internal static void ResetState() { loadedLevel = 0; loadedLevelName = ""; isEditor = false; internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		/// <summary>What the host registered under that path, else null.</summary>
		public static Object Load(string path) { return path != null && assets.TryGetValue(path, out var o) ? o : null; }
		internal static void ResetState() { assets.Clear(); }
	}

	/// <summary>Kept in a file (Host.PrefsPath), so progress survives a restart; written on every change.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static Dictionary<string, object> Values
		{
			get {
				if (values == null) {
					values = new Dictionary<string, object>();
					if (System.IO.File.Exists(Host.PrefsPath))
						foreach (var line in System.IO.File.ReadAllLines(Host.PrefsPath)) {
							string[] p = line.Split('\t');
							if (p.Length < 3) continue;
							string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
							values[key] = p[0] == "i" ? int.Parse(v) : p[0] == "f" ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : (object)v;
						}
				}
				return values;
			}
		}

		public static void Save()
		{
			string dir = System.IO.Path.GetDirectoryName(Host.PrefsPath);
			if (!string.IsNullOrEmpty(dir)) System.IO.Directory.CreateDirectory(dir);
			System.IO.File.WriteAllLines(Host.PrefsPath, Values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t"
				+ Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture))));
		}

		/// <summary>
		/// Unity writes PlayerPrefs to disk on Save or when the application quits, not on each set.
		/// </summary>
		static void Set(string key, object value) { Values[key] = value; Save(); }
		static T Get<T>(string key, T defaultValue) { return Values.TryGetValue(key, out var v) && v is T t ? t : defaultValue; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		internal static void ResetState() { values = null; }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Write("", message); }
		public static void LogWarning(object message) { Host.Write("Warning: ", message); }
		public static void LogError(object message) { Host.Errors.Add(Convert.ToString(message)); Host.Write("Error: ", message); }
		public static void LogException(Exception exception) { LogError(exception.ToString()); }
	}
}
