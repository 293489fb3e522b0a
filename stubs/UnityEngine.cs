// Stand-in for the Unity engine's core (UnityEngine), written from the scripts' calls: one scene world of
// GameObjects, the frame loop and its messages, Invoke and coroutines, Instantiate, the transform hierarchy,
// 2D physics point queries and collision enters, the camera's pixel mapping, PlayerPrefs, Resources and the
// lines that Debug.Log, OpenURL, ExternalCall and Gizmos print. The host drives it through Engine (frames,
// scene builders), Resources.Register, PlayerPrefs.DeleteAll and the settable platform, screen and input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		static int nextId;
		internal int id = ++nextId;
		internal bool destroyed;
		string objectName = "";
		public string name {
			get { return this is Component c ? c.gameObject.name : objectName; }
			set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
		}
		static bool Dead(Object o) { return o is null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || Dead(a) && Dead(b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return id; }
		internal Object Copy() {
			Object copy = (Object)MemberwiseClone();
			copy.id = ++nextId;
			return copy;
		}

		/// <summary>
		/// Only a GameObject can be cloned in this stub; Unity's Instantiate also takes a
		/// component, cloning its object, or another asset.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject clone = Engine.Clone((GameObject)original);
			clone.transform.localPosition = position;
			clone.transform.localRotation = rotation;
			return clone;
		}
		/// <summary>
		/// Only whole GameObjects can be destroyed in this stub; Unity's Destroy also removes a
		/// single component.
		/// </summary>
		public static void Destroy(Object obj, float t = 0) { Engine.Destroy((GameObject)obj, t); }
		/// <summary>Host: the components of type T on the scene's active objects.</summary>
		public static T[] FindObjectsOfType<T>() {
			return Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
		}
	}

	public class ScriptableObject : Object { }

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		bool self = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }
		public GameObject() {
			name = "New Game Object";
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Switching active sends no OnEnable or OnDisable in this stub, as Unity does.
		/// </summary>
		public bool active { get { return self; } set { self = value; } }
		public bool activeInHierarchy { get { return self && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		/// <summary>
		/// Awake waits for the next Engine.Step in this stub, whereas Unity calls it inside
		/// AddComponent when the object is active.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		/// <summary>
		/// A tag that is not defined gives an empty array here, and FindGameObjectWithTag gives
		/// null, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInParent<T>() {
			for (Transform t = transform; t is not null; t = t.parent) {
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		/// <summary>
		/// Nothing is returned in this stub, unlike Unity, which returns a Coroutine that can be
		/// yielded on or stopped.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
		public void StartCoroutine(string methodName) { StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null)); }
		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Call { target = this, method = methodName, at = Time.time + time }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Call { target = this, method = methodName, at = Time.time + time, every = repeatRate });
		}
	}

	public class Transform : Component {
		internal Transform parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		public Vector3 position {
			get { return parent is null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent is null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}
		public Quaternion rotation {
			get { return parent is null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		/// <summary>
		/// Only direct children are searched by name in this stub; Unity's Transform.Find also
		/// takes a path such as "a/b".
		/// </summary>
		public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }
		public void SetParent(Transform p, bool worldPositionStays) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
		}
		public void SetSiblingIndex(int index) {
			if (parent is null) return;
			parent.children.Remove(this);
			parent.children.Insert(Math.Clamp(index, 0, parent.children.Count), this);
		}
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z)); }
		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)]
	public class RequireComponent : Attribute {
		/// <summary>
		/// The required type is ignored in this stub, whereas Unity adds a missing required
		/// component when the script is added.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public class AsyncOperation {
		internal volatile bool done;
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { F, R }
	public static class Input {
		/// <summary>Host: the mouse's pixel position.</summary>
		public static Vector3 mousePosition;
		static readonly HashSet<object> down = new HashSet<object>();
		/// <summary>Host: a KeyCode or a button name pressed this frame.</summary>
		public static void Press(object keyOrButton) { down.Add(keyOrButton); }
		internal static void Clear() { down.Clear(); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, LinuxPlayer, IPhonePlayer, Android }
	public static class Application {
		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>Settable by the host; the desktop player it runs on by default.</summary>
		public static RuntimePlatform platform = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
			: OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
		public static void ExternalCall(string functionName, params object[] args) {
			Console.WriteLine("ExternalCall " + functionName + "(" + string.Join(", ", args) + ")");
		}
	}

	public static class Screen {
		/// <summary>Settable by the host.</summary>
		public static int width = 1920, height = 1080;
	}

	public class Camera : Behaviour {
		const float size = 5;
		public Rect rect = new Rect { width = 1, height = 1 };
		public RenderTexture targetTexture;
		public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); } }
		/// <summary>
		/// Every camera here is orthographic with size 5 and ignores rect, so one world unit is
		/// 1080 / 10 = 108 pixels at the default height; Unity's cameras use their own projection,
		/// size and viewport.
		/// </summary>
		float Unit { get { return 2 * size / Screen.height; } }
		public Ray ScreenPointToRay(Vector3 p) {
			Vector3 c = transform.position;
			return new Ray { origin = new Vector3(c.x + (p.x - Screen.width / 2f) * Unit, c.y + (p.y - Screen.height / 2f) * Unit, c.z) };
		}
		public Vector3 WorldToScreenPoint(Vector3 w) {
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / Unit + Screen.width / 2f, (w.y - c.y) / Unit + Screen.height / 2f, w.z - c.z);
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Prefs live in memory for this process only; Unity saves them to disk between runs.
		/// </summary>
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static T Get<T>(string key, T none) { return prefs.TryGetValue(key, out object v) && v is T t ? t : none; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Resources {
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) { return assets.TryGetValue(path, out Object o) ? o : null; }
		/// <summary>Host: makes an asset loadable; a GameObject leaves the scene and becomes a prefab.</summary>
		public static void Register(string path, Object asset) {
			if (asset is GameObject go) Engine.Unworld(go);
			assets[path] = asset;
		}
	}

	public class Collider2D : Behaviour { }
	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}
	public class Collision2D {
		public Collider2D collider, otherCollider;
		public Transform transform;
	}
	public struct RaycastHit2D {
		public Collider2D collider;
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider is not null; }
	}
	/// <summary>Each collider is a unit square at its object's world position; every query here is a point query.</summary>
	public static class Physics2D {
		internal static bool Covers(Vector3 c, Vector2 p) { return p.x >= c.x - 0.5f && p.x < c.x + 0.5f && p.y >= c.y - 0.5f && p.y < c.y + 0.5f; }
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = -5) {
			return Object.FindObjectsOfType<Collider2D>()
				.Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && Covers(c.transform.position, origin))
				.Select(c => new RaycastHit2D { collider = c }).ToArray();
		}
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
			return RaycastAll(origin, direction, distance, layerMask).FirstOrDefault();
		}
	}

	public class Sprite : Object { }
	public class SpriteRenderer : Component {
		public Sprite sprite;
	}
	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public bool isStopped { get { return !isPlaying; } }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}
	public class Texture : Object { }
	public class RenderTexture : Texture {
		public readonly int width, height;
		public RenderTexture(int width, int height, int depth) {
			this.width = width;
			this.height = height;
		}
		/// <summary>
		/// Release does nothing in this stub; Unity's frees the texture's hardware resources.
		/// </summary>
		public void Release() { }
	}
	public static class AudioListener {
		public static float volume = 1;
	}
	public static class Gizmos {
		public static Color color;
		static void Draw(string shape, Vector3 center, object size) { Console.WriteLine("Gizmos." + shape + " " + center + " " + size + " " + color); }
		public static void DrawCube(Vector3 center, Vector3 size) { Draw("DrawCube", center, size); }
		public static void DrawWireCube(Vector3 center, Vector3 size) { Draw("DrawWireCube", center, size); }
		public static void DrawSphere(Vector3 center, float radius) { Draw("DrawSphere", center, radius.ToString(CultureInfo.InvariantCulture)); }
		public static void DrawWireSphere(Vector3 center, float radius) { Draw("DrawWireSphere", center, radius.ToString(CultureInfo.InvariantCulture)); }
	}

	/// <summary>Host side of the engine: the scene world, the frame loop and the scene builders.</summary>
	public static class Engine {
		internal class Call {
			internal MonoBehaviour target;
			internal string method;
			internal float at, every;
		}
		class Routine {
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal Func<bool> ready = () => true;
		}
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Call> invokes = new List<Call>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<(GameObject go, float at)> destroys = new List<(GameObject, float)>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
		static HashSet<(int, int)> touching = new HashSet<(int, int)>();
		internal static string pendingLevel;

		/// <summary>Registers the code that builds the scene of that name when it is loaded.</summary>
		public static void Scene(string name, Action build) { builders[name] = build; }

		/// <summary>Runs whole frames of dt seconds for the given time.</summary>
		public static void Run(float seconds, float dt) {
			for (float t = 0; t < seconds - dt / 2; t += dt) Step(dt);
		}

		/// <summary>Runs one frame of dt seconds.</summary>
		public static void Step(float dt) {
			Time.deltaTime = dt;
			Time.time += dt;
			foreach (MonoBehaviour b in Behaviours(false)) {
				if (!b.awoken && Alive(b)) { b.awoken = true; Send(b, "Awake"); }
			}
			foreach (MonoBehaviour b in Behaviours(false)) {
				if (!b.started && b.enabled && Alive(b)) { b.started = true; Send(b, "Start"); }
			}
			// In this stub, physics moves bodies and sends collision enters before FixedUpdate,
			// one step per frame; Unity runs FixedUpdate, then the physics step and its collision
			// messages, as many fixed steps as the elapsed time needs.
			Physics(dt);
			Each("FixedUpdate");
			Each("Update");
			foreach (Call c in invokes.ToArray()) {
				if (c.target.destroyed) { invokes.Remove(c); continue; }
				if (c.at > Time.time) continue;
				if (c.every > 0) c.at += c.every; else invokes.Remove(c);
				Guard(() => Method(c.target.GetType(), c.method).Invoke(c.target, null));
			}
			foreach (Routine r in routines.ToArray()) {
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.ready()) Advance(r);
			}
			Each("LateUpdate");
			foreach (var d in destroys.ToArray()) {
				if (d.at <= Time.time) { destroys.Remove(d); DestroyNow(d.go); }
			}
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				while (objects.Count > 0) {
					foreach (GameObject go in objects.ToArray()) DestroyNow(go);
				}
				destroys.Clear();
				touching.Clear();
				Application.loadedLevelName = level;
				if (builders.TryGetValue(level, out Action build)) build();
			}
			Input.Clear();
		}

		/// <summary>Quits as the player does: OnApplicationQuit to the scene's scripts, then the scene is destroyed.</summary>
		public static void Quit() {
			Broadcast("OnApplicationQuit");
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
		}

		internal static IEnumerable<GameObject> Live() { return objects.ToArray(); }
		static bool Alive(MonoBehaviour b) { return !b.destroyed && b.gameObject.activeInHierarchy; }
		static MonoBehaviour[] Behaviours(bool startedOnly) {
			return Live().SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.started || !startedOnly).ToArray();
		}
		static void Each(string message) {
			foreach (MonoBehaviour b in Behaviours(true)) {
				if (b.enabled && Alive(b)) Send(b, message);
			}
		}
		static void Guard(Action action) {
			try { action(); }
			catch (Exception e) { Console.Error.WriteLine((e is TargetInvocationException ? e.InnerException : e).ToString()); }
		}

		internal static MethodInfo Method(Type type, string name) {
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name);
			}
			return methods[(type, name)] = m;
		}
		static void Send(MonoBehaviour b, string message, object arg = null) {
			MethodInfo m = Method(b.GetType(), message);
			if (m != null) Guard(() => m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg }));
		}
		/// <summary>Sends a message to the enabled scripts of one object.</summary>
		internal static void Send(GameObject go, string message, object arg = null) {
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) {
				if (b.enabled) Send(b, message, arg);
			}
		}
		/// <summary>Sends a message to the enabled scripts of every active object in the scene.</summary>
		internal static void Broadcast(string message, object arg = null) {
			foreach (GameObject go in Live()) {
				if (go.activeInHierarchy) Send(go, message, arg);
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
			Routine r = new Routine { owner = owner, body = body };
			routines.Add(r);
			Advance(r);
		}
		static void Advance(Routine r) {
			bool more = false;
			Guard(() => more = r.body.MoveNext());
			if (!more) { routines.Remove(r); return; }
			object y = r.body.Current;
			if (y is WaitForSeconds w) {
				float at = Time.time + w.seconds;
				r.ready = () => Time.time >= at;
			} else if (y is AsyncOperation op) {
				r.ready = () => op.done;
			} else {
				r.ready = () => true;
			}
		}

		internal static void Destroy(GameObject go, float t) { destroys.Add((go, Time.time + t)); }
		static void DestroyNow(GameObject go) {
			if (go.destroyed) return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray()) {
				if (b.awoken) Send(b, "OnDestroy");
			}
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			go.transform.SetParent(null, false);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			objects.Remove(go);
		}
		internal static void Unworld(GameObject go) {
			objects.Remove(go);
			foreach (Transform child in go.transform.children) Unworld(child.gameObject);
		}

		internal static GameObject Clone(GameObject original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(original, map);
			root.name = original.name + "(Clone)";
			// Only fields holding an Object or an array of Objects get remapped copies; other
			// reference fields, such as lists, stay shared with the original, whereas Unity's
			// Instantiate copies serialized lists.
			foreach (Component c in map.Values.OfType<Component>()) {
				foreach (FieldInfo f in Fields(c.GetType())) {
					object v = f.GetValue(c);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) {
						f.SetValue(c, mapped);
					} else if (v is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType())) {
						Array copy = (Array)a.Clone();
						for (int i = 0; i < copy.Length; i++) {
							if (copy.GetValue(i) is Object e && map.TryGetValue(e, out Object me)) copy.SetValue(me, i);
						}
						f.SetValue(c, copy);
					}
				}
			}
			return root;
		}
		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map) {
			GameObject go = new GameObject { name = src.name, tag = src.tag, layer = src.layer, active = src.active };
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			map[src] = go;
			map[src.transform] = go.transform;
			foreach (Component c in src.components.Where(c => !(c is Transform))) {
				Component k = (Component)c.Copy();
				k.gameObject = go;
				if (k is MonoBehaviour b) b.awoken = b.started = false;
				go.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}
		static FieldInfo[] Fields(Type type) {
			if (fields.TryGetValue(type, out FieldInfo[] f)) return f;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != typeof(Component) && t != typeof(Transform); t = t.BaseType) {
				list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
			}
			return fields[type] = list.ToArray();
		}

		/// <summary>Moves bodies by their velocity, then sends OnCollisionEnter2D for each pair of colliders that
		/// starts to overlap (closer than one unit on both axes), not under the same Rigidbody2D, one of them under one.</summary>
		static void Physics(float dt) {
			foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>()) {
				rb.transform.position = rb.transform.position + (Vector3)rb.velocity * dt;
			}
			var cols = Object.FindObjectsOfType<Collider2D>()
				.Select(c => (c, p: c.transform.position, rb: c.GetComponentInParent<Rigidbody2D>()))
				.OrderBy(x => x.p.x).ToArray();
			HashSet<(int, int)> now = new HashSet<(int, int)>();
			var enters = new List<((Collider2D c, Vector3 p, Rigidbody2D rb), (Collider2D c, Vector3 p, Rigidbody2D rb))>();
			for (int i = 0; i < cols.Length; i++) {
				for (int j = i + 1; j < cols.Length && cols[j].p.x - cols[i].p.x < 1; j++) {
					var a = cols[i];
					var b = cols[j];
					if (Math.Abs(a.p.y - b.p.y) >= 1 || a.rb is null && b.rb is null || ReferenceEquals(a.rb, b.rb)) continue;
					var key = (Math.Min(a.c.id, b.c.id), Math.Max(a.c.id, b.c.id));
					now.Add(key);
					if (!touching.Contains(key)) enters.Add((a, b));
				}
			}
			touching = now;
			foreach (var (a, b) in enters) {
				Hit(a.rb?.gameObject ?? a.c.gameObject, b.c, a.c, b.rb?.transform ?? b.c.transform);
				Hit(b.rb?.gameObject ?? b.c.gameObject, a.c, b.c, a.rb?.transform ?? a.c.transform);
			}
		}
		static void Hit(GameObject target, Collider2D other, Collider2D own, Transform otherBody) {
			if (!target.destroyed && target.activeInHierarchy) {
				Send(target, "OnCollisionEnter2D", new Collision2D { collider = other, otherCollider = own, transform = otherBody });
			}
		}
	}
}

namespace UnityEngine.SceneManagement {
	/// <summary>Only so the scripts' using compiles.</summary>
	public static class SceneManager { }
}
