// Stand-in for the Unity engine's runtime. `Engine` is not a Unity API: it is the small runtime class the
// host and the tests drive the stand-in through (register scenes and prefabs, step frames, read the log).
// It keeps the live objects, calls the scripts' lifecycle methods by reflection, runs Invoke on scaled
// time, clones hierarchies the engine's way and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

// The tests begin behind the game's expiry check: they alone may clear the quit it asks for.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Tests")]

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each Step passes this fixed frame length to Time.BeginFrame, so every frame lasts
		/// exactly 1/60 s, while Unity's frame time follows the real clock.
		/// </summary>
		public const float FrameTime = 1 / 60f;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Component> scripts = new List<Component>();
		static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<Component> deferred = new List<Component>();
		static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int batch;
		static string pendingScene;
		static float fixedClock;

		public static readonly List<string> LogLines = new List<string>();
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static event Action OnFrame;
		public static event Action OnReset;
		public static bool AssetMode;
		public static bool QuitRequested { get; internal set; }
		public static bool Playing { get; private set; }
		public static string SceneName { get; private set; } = "";
		public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string SettingsPath = Path.Combine(AppContext.BaseDirectory, "ProjectSettings");

		class Invocation { public Component target; public string method; public float at, rate; }

		public static void Log(string line) => LogLines.Add(line);

		// --- setting up: scenes, prefabs, reset ---
		public static void RegisterScene(string name, Action build) => scenes[name] = build;
		public static void RegisterPrefab(string path, Object prefab)
		{
			if (prefab is GameObject g) MarkAsset(g);
			else if (prefab is Component c) MarkAsset(c.gameObject);
			prefabs[path] = prefab;
		}
		public static T Prefab<T>(string path) where T : Object => prefabs.TryGetValue(path, out var p) ? p as T : null;
		/// <summary>Builds objects as assets: no lifecycle calls, not in the scene, as prefabs are.</summary>
		public static GameObject BuildAsset(Func<GameObject> build)
		{
			bool was = AssetMode;
			AssetMode = true;
			try { return build(); } finally { AssetMode = was; }
		}
		/// <summary>Builds scene objects as a scene load does: Awake and OnEnable once all are built.</summary>
		public static T Build<T>(Func<T> build)
		{
			batch++;
			try { return build(); } finally { EndBatch(); }
		}
		public static void Reset()
		{
			foreach (var g in objects.ToArray()) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
			objects.Clear(); scripts.Clear(); deferred.Clear(); doomed.Clear(); invokes.Clear();
			prefabs.Clear(); scenes.Clear(); LogLines.Clear(); Exceptions.Clear();
			batch = 0; pendingScene = null; fixedClock = 0; SceneName = ""; QuitRequested = Playing = false; AssetMode = false;
			Time.Reset(); Input.Reset(); PlayerPrefs.DeleteAll(); Physics2D.Reset();
			OnReset?.Invoke();
		}

		// --- the loop ---
		public static void LoadScene(string name)
		{
			// This loads at once: objects that are not kept are destroyed and the new scene is
			// built before the call returns, unlike SceneManager.LoadScene, which takes effect on
			// the next frame. A load requested through RequestScene waits in pendingScene until
			// the end of Step.
			if (!scenes.TryGetValue(name, out var build)) { Debug.LogError("Scene '" + name + "' is not registered"); return; }
			foreach (var g in objects.Where(o => o.transform.parent == null && !o.keep).ToArray()) DestroyNow(g);
			SceneName = name;
			Log("scene: " + name);
			Build(() => { build(); return 0; });
		}
		internal static void RequestScene(string name) => pendingScene = name;

		public static void Step()
		{
			Playing = true;
			Time.BeginFrame(FrameTime);
			RunStarts();
			fixedClock += Time.deltaTime;
			while (fixedClock >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0)
			{
				fixedClock -= Time.fixedDeltaTime;
				Time.inFixed = true;
				ForScripts("FixedUpdate");
				Physics2D.Step(Time.fixedDeltaTime);
				Time.inFixed = false;
			}
			ForScripts("Update");
			RunInvokes();
			try { OnFrame?.Invoke(); } catch (Exception e) { Report(e); }
			ForScripts("LateUpdate");
			Input.EndFrame();
			foreach (var d in doomed.Where(d => d.at <= Time.time).ToArray()) { doomed.Remove(d); DestroyNow(d.obj); }
			// A new scene's scripts start before anything can touch it, as they do on the engine's next frame.
			if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadScene(s); RunStarts(); }
		}
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f && !QuitRequested; t += FrameTime) Step();
		}

		static void RunStarts()
		{
			foreach (var c in scripts.ToArray())
				if (!c.started && c.awoken && Enabled(c))
				{
					c.started = true;
					Call(c, "Start");
				}
		}
		static void ForScripts(string method)
		{
			foreach (var c in scripts.ToArray())
				if (c.started && Enabled(c)) Call(c, method);
		}
		static bool Enabled(Component c) => !c.destroyed && (!(c is Behaviour b) || b.enabled) && c.gameObject.activeInHierarchy;

		// --- reflection calls ---
		static MethodInfo Find(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out var m)) return m;
			for (var k = t; k != null && k != typeof(Component) && m == null; k = k.BaseType)
				m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethod)
					.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(t, name)] = m;
		}
		public static object Call(Component c, string name, object arg = null)
		{
			var m = Find(c.GetType(), name);
			if (m == null || c.destroyed) return null;
			try
			{
				var ps = m.GetParameters();
				return m.Invoke(c, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			catch (ArgumentException e) { Report(e); }
			return null;
		}
		static void Report(Exception e)
		{
			Exceptions.Add(e);
			Log("Exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
		}
		internal static void Send(GameObject g, string method, object arg)
		{
			foreach (var c in g.components.ToArray())
				if (!(c is Transform)) Call(c, method, arg);
		}

		// --- object registry and lifecycle ---
		internal static void Register(GameObject g) { if (!g.isAsset) objects.Add(g); }
		internal static IEnumerable<GameObject> Live(bool activeOnly) =>
			objects.Where(g => !g.destroyed && (!activeOnly || g.activeInHierarchy)).ToArray();
		internal static void MarkAsset(GameObject g)
		{
			g.isAsset = true;
			objects.Remove(g);
			foreach (var c in g.components) { scripts.Remove(c); deferred.Remove(c); }
			foreach (var ch in g.transform.children) MarkAsset(ch.gameObject);
		}
		internal static void Added(Component c)
		{
			if (c.gameObject.isAsset || c is Transform) return;
			scripts.Add(c);
			if (batch > 0) deferred.Add(c);
			else Wake(c);
		}
		static void EndBatch()
		{
			if (--batch > 0) return;
			var list = deferred.ToArray();
			deferred.Clear();
			foreach (var c in list) Wake(c);
		}
		static void Wake(Component c)
		{
			if (c.destroyed || !c.gameObject.activeInHierarchy) return;
			if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
			if (Enabled(c)) Call(c, "OnEnable");
		}
		internal static void ActiveChanged(GameObject g, bool active)
		{
			if (g.isAsset) return;
			if (!active || batch == 0)
				foreach (var c in g.components.ToArray())
				{
					if (c is Transform) continue;
					if (active) Wake(c);
					else if (c.awoken && (!(c is Behaviour b) || b.enabled)) Call(c, "OnDisable");
				}
			else deferred.AddRange(g.components.Where(c => !(c is Transform)));
			foreach (var ch in g.transform.children.ToArray())
				if (ch.gameObject.activeSelf_) ActiveChanged(ch.gameObject, active);
		}
		internal static void EnabledChanged(Behaviour b, bool on)
		{
			if (b.gameObject.isAsset) return;
			if (on) Wake(b);
			else if (b.awoken) Call(b, "OnDisable");
		}
		internal static void KeepOnLoad(Object o)
		{
			var g = o as GameObject ?? (o as Component)?.gameObject;
			if (g != null) g.transform.root.gameObject.keep = true;
		}

		internal static void Destroy(Object o, float t)
		{
			if (ReferenceEquals(o, null)) return;
			doomed.Add((o, Time.time + t));
		}
		internal static void DestroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (var ch in g.transform.children.ToArray()) DestroyNow(ch.gameObject);
				bool active = g.activeInHierarchy;
				foreach (var c in g.components.ToArray()) if (!(c is Transform)) DestroyComponent(c, active);
				g.destroyed = g.transform.destroyed = true;
				g.transform.parent_?.children.Remove(g.transform);
				objects.Remove(g);
				invokes.RemoveAll(i => i.target.gameObject == null || ReferenceEquals(i.target.gameObject, g));
			}
			else if (o is Component c) DestroyComponent(c, c.gameObject.activeInHierarchy);
			else o.destroyed = true;
		}
		static void DestroyComponent(Component c, bool active)
		{
			if (c.destroyed) return;
			if (c is Transform && !c.gameObject.destroyed) { DestroyNow(c.gameObject); return; }
			if (active && c.awoken && (!(c is Behaviour b) || b.enabled)) Call(c, "OnDisable");
			if (c.awoken) Call(c, "OnDestroy");
			c.destroyed = true;
			scripts.Remove(c);
			if (!(c is Transform)) c.gameObject.components.Remove(c);
			invokes.RemoveAll(i => ReferenceEquals(i.target, c));
		}

		// --- Invoke ---
		internal static void AddInvoke(Component c, string method, float time, float rate) =>
			invokes.Add(new Invocation { target = c, method = method, at = Time.time + time, rate = rate });
		internal static void CancelInvoke(Component c, string method) =>
			invokes.RemoveAll(i => ReferenceEquals(i.target, c) && (method == null || i.method == method));
		static void RunInvokes()
		{
			foreach (var i in invokes.Where(i => i.at <= Time.time + 1e-5f).OrderBy(i => i.at).ToArray())
			{
				if (!invokes.Contains(i)) continue;
				if (i.rate > 0) i.at += i.rate; else invokes.Remove(i);
				if (!i.target.destroyed) Call(i.target, i.method);
			}
		}
		// --- Instantiate: the engine's way of cloning a hierarchy ---
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
		{
			if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
			var srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				// An original that is neither a GameObject nor a Component is copied with
				// MemberwiseClone, a shallow copy whose reference fields point at the same objects
				// as the original's, whereas Unity's Instantiate copies it through serialization.
				var copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			batch++;
			try
			{
				var root = CloneObject(srcGo, map);
				foreach (var pair in map.ToArray())
					if (pair.Key is Component src && !(src is Transform)) CopyFields(src, (Component)pair.Value, map);
				root.name = srcGo.name + "(Clone)";
				if (parent != null) root.transform.SetParent(parent, false);
				if (position.HasValue) root.transform.position = position.Value;
				if (rotation.HasValue) root.transform.rotation = rotation.Value;
				foreach (var pair in map.ToArray())
					if (pair.Value is GameObject g) Register(g);
				foreach (var pair in map.ToArray())
					if (pair.Value is Component c && !(c is Transform)) Added(c);
				return (Object)map[original];
			}
			finally { EndBatch(); }
		}
		static GameObject CloneObject(GameObject src, Dictionary<object, object> map)
		{
			var g = new GameObject(true) { name = src.name, tag = src.tag, layer = src.layer, isAsset = AssetMode };
			g.activeSelf_ = src.activeSelf_;
			var t = (Transform)Activator.CreateInstance(src.transform.GetType());
			t.gameObject = g;
			g.transform = t;
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			if (t is RectTransform rt) rt.sizeDelta = ((RectTransform)src.transform).sizeDelta;
			g.components.Add(t);
			map[src] = g;
			map[src.transform] = t;
			foreach (var c in src.components)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = g;
				g.components.Add(n);
				map[c] = n;
			}
			foreach (var ch in src.transform.children)
			{
				var cg = CloneObject(ch.gameObject, map);
				cg.transform.parent_ = t;
				t.children.Add(cg.transform);
			}
			return g;
		}
		static readonly HashSet<Type> engineBases = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Transform), typeof(MonoBehaviour) };
		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth = 0)
		{
			for (var k = src.GetType(); k != null && k != typeof(object); k = k.BaseType)
			{
				if (engineBases.Contains(k)) continue;
				bool native = k.Assembly == typeof(Engine).Assembly;
				foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (typeof(Delegate).IsAssignableFrom(f.FieldType) || f.IsNotSerialized) continue;
					bool serialized = native || (f.IsPublic && !f.IsInitOnly) || f.IsDefined(typeof(SerializeField));
					if (!serialized || (!native && !Serializable(f.FieldType))) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
				}
			}
		}
		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsValueType) return true;
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface;
		}
		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case string _: return v;
				case Array a:
					var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) arr.SetValue(CopyValue(a.GetValue(i), map, depth), i);
					return arr;
			}
			var t = v.GetType();
			if (t.IsValueType) return v;
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var list = (IList)Activator.CreateInstance(t);
				foreach (var x in (IList)v) list.Add(CopyValue(x, map, depth));
				return list;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && depth < 7 && t.GetConstructor(Type.EmptyTypes) != null)
			{
				var n = Activator.CreateInstance(t);
				CopyFields(v, n, map, depth + 1);
				return n;
			}
			return v;
		}

		// --- PlayerPrefs kept in a file by the host ---
		public static void LoadPrefs(string path) => PlayerPrefs.Load(path);
		public static void SavePrefs(string path) => PlayerPrefs.SaveTo(path);
	}
}
