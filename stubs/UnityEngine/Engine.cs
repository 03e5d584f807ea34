// Stand-in for the Unity engine: the player loop (life cycle, frames, coroutines, destruction, scene loads) and the Host API that drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static readonly List<string> errors = new List<string>();
		static List<MonoBehaviour> pending = new List<MonoBehaviour>();
		// building > 0: Awake waits until the scene build / copy is complete
		internal static int building, assetDepth;
		internal static GameObject newOwner;

		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<string> sceneOrder = new List<string>();
		static string pendingLoad;
		static readonly List<AsyncOperation> loadOps = new List<AsyncOperation>();

		// Awake (once) and OnEnable when the component is alive: scene object, active, not destroyed
		internal static void Activate(MonoBehaviour m)
		{
			if (m.destroyed || m.go.isAsset || !m.go.activeInHierarchy) return;
			if (building > 0) { if (!m.queued) { m.queued = true; pending.Add(m); } return; }
			if (!m.awoken) { m.awoken = true; Call(m, "Awake"); }
			if (!m.onEnableDone && !m.destroyed && m.go.activeInHierarchy) { m.onEnableDone = true; Call(m, "OnEnable"); }
		}
		internal static void EndBuild()
		{
			if (--building > 0) return;
			while (pending.Count > 0)
			{
				List<MonoBehaviour> list = pending;
				pending = new List<MonoBehaviour>();
				foreach (MonoBehaviour m in list) { m.queued = false; Activate(m); }
			}
		}

		// After SetActive / reparenting: wake what became active, stop coroutines of what became inactive
		internal static void ActivityChanged(GameObject g, bool was)
		{
			bool now = g.activeInHierarchy;
			if (now != was && !g.isAsset) Walk(g, now);
		}
		static void Walk(GameObject g, bool now)
		{
			foreach (Component c in g.components.ToArray())
				if (c is MonoBehaviour m && !m.destroyed)
				{
					if (now) Activate(m);
					else { m.onEnableDone = false; StopRoutines(m, null); }
				}
			foreach (Transform t in g.transform.children.ToArray()) Walk(t.go, now);
		}

		// Live, active scene objects and components of a type, in creation order
		internal static IEnumerable<Object> Live(Type type)
		{
			foreach (GameObject g in all)
			{
				if (g.isAsset || g.destroyed || !g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) yield return g;
				foreach (Component c in g.components) if (type.IsInstanceOfType(c)) yield return c;
			}
		}

		// Methods named name with 0 or 1 parameter, any access, from the runtime type up
		static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static MethodInfo[] Candidates(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
			return methods[(type, name)] = list.ToArray();
		}
		// The method a message with this argument (null: none) reaches
		internal static MethodInfo FindMessage(Type type, string name, object value)
		{
			MethodInfo fallback = null;
			foreach (MethodInfo m in Candidates(type, name))
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 1 && !(value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) continue;
				if ((ps.Length == 1) == (value != null)) return m;
				fallback ??= m;
			}
			return fallback;
		}
		// Life-cycle message: the first parameterless method of that name
		internal static object Call(MonoBehaviour m, string name)
		{
			MethodInfo mi = Candidates(m.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
			return mi == null ? null : Invoke(mi, m, null);
		}
		// Script exceptions are logged and the loop goes on, as in Unity
		internal static object Invoke(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); return null; }
		}
		internal static void LogException(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) { Debug.LogError("StartCoroutine: the routine is null"); return null; }
			if (owner.destroyed || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(owner, routine, method);
			coroutines.Add(c);
			c.Step();
			return c;
		}
		// Stops the owner's coroutines (all, or those started by method name)
		internal static void StopRoutines(MonoBehaviour owner, string method)
		{
			foreach (Coroutine c in coroutines) if (c.owner == (object)owner && (method == null || c.method == method)) c.done = true;
		}

		internal static void DestroyNow(Object o)
		{
			switch (o)
			{
				case GameObject g: g.transform.parentT?.children.Remove(g.transform); Tear(g); break;
				case Transform _: Debug.LogError("Destroying the Transform component is not allowed; destroy the GameObject instead."); break;
				case Component c: c.go.components.Remove(c); Kill(c); break;
				default: o.destroyed = true; break;
			}
		}
		// The object, its children and all their components
		static void Tear(GameObject g)
		{
			foreach (Transform t in g.transform.children.ToArray()) Tear(t.go);
			foreach (Component c in g.components) Kill(c);
			g.destroyed = true;
		}
		static void Kill(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour m) StopRoutines(m, null);
		}

		static bool Runs(MonoBehaviour m) => !m.destroyed && m.go.activeInHierarchy;

		internal static void Frame(float delta)
		{
			Time.Advance(delta);
			Input.NextFrame();
			for (bool again = true; again;)
			{
				again = false;
				foreach (MonoBehaviour m in behaviours.ToArray())
					if (m.awoken && !m.started && Runs(m))
					{
						m.started = again = true;
						if (Call(m, "Start") is IEnumerator e) StartRoutine(m, e, "Start");
					}
			}
			foreach (MonoBehaviour m in behaviours.ToArray()) if (m.started && Runs(m)) Call(m, "Update");
			foreach (Coroutine c in coroutines.ToArray()) if (!c.done && c.Ready) c.Step();
			coroutines.RemoveAll(c => c.done);
			foreach (MonoBehaviour m in behaviours.ToArray()) if (m.started && Runs(m)) Call(m, "LateUpdate");
			while (toDestroy.Count > 0)
			{
				Object[] list = toDestroy.ToArray();
				toDestroy.Clear();
				foreach (Object o in list) if (!o.destroyed) DestroyNow(o);
			}
			if (pendingLoad != null) { string name = pendingLoad; pendingLoad = null; Load(name); }
			Compact();
		}
		static void Compact()
		{
			all.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(m => m.destroyed);
			coroutines.RemoveAll(c => c.done);
		}

		internal static void RequestLoad(string name, AsyncOperation op)
		{
			pendingLoad = name;
			if (op != null) loadOps.Add(op);
		}
		// Swaps the scene: everything but kept roots and assets goes, the registered content is built, then woken
		internal static void Load(string name)
		{
			foreach (GameObject g in all.ToArray())
				if (!g.destroyed && !g.isAsset && !g.keep && g.transform.parentT == null) DestroyNow(g);
			Application.loadedLevelName = name;
			building++;
			try
			{
				if (scenes.TryGetValue(name, out Action build)) build();
				else Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered (Host.RegisterScene); loading an empty scene.");
			}
			catch (Exception e) { LogException(e); }
			finally { EndBuild(); }
			int level = sceneOrder.IndexOf(name);
			foreach (MonoBehaviour m in behaviours.ToArray())
				if (m.awoken && !m.destroyed && m.go.activeInHierarchy)
				{
					MethodInfo mi = FindMessage(m.GetType(), "OnLevelWasLoaded", level);
					if (mi != null && mi.GetParameters().Length == 1) Invoke(mi, m, new object[] { level });
				}
			foreach (AsyncOperation op in loadOps) { op.progress = 1f; op.isDone = true; }
			loadOps.Clear();
			Compact();
		}

		internal static void Reset()
		{
			foreach (GameObject g in all) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			all.Clear(); behaviours.Clear(); coroutines.Clear(); toDestroy.Clear(); pending.Clear(); errors.Clear(); loadOps.Clear();
			building = assetDepth = 0;
			pendingLoad = null;
		}
	}

	// The host's side of the engine: frames, scenes, assets, input and settings
	public static class Host
	{
		// Everything created between these two calls (objects, children, components) is an asset, e.g. a prefab
		public static void BeginAssets() => Engine.assetDepth++;
		public static void EndAssets() { if (Engine.assetDepth > 0) Engine.assetDepth--; }

		// One frame: time, input, Start, Update, coroutines, LateUpdate, end-of-frame destruction, pending scene load
		public static void Frame(float deltaSeconds = 1f / 60f) => Engine.Frame(deltaSeconds);

		public static void RegisterScene(string name, Action build)
		{
			if (!Engine.scenes.ContainsKey(name)) Engine.sceneOrder.Add(name);
			Engine.scenes[name] = build;
		}
		// Loads a scene now (the first one, typically)
		public static void LoadScene(string name) => Engine.Load(name);
		public static void RegisterResource(string path, Object asset) => Resources.registered[Resources.Normalize(path)] = asset;

		public static void SetKey(KeyCode key, bool down) => Input.Set(key, down);
		public static void SetMouseButton(int button, bool down) => Input.Set(KeyCode.Mouse0 + button, down);
		public static void SetMousePosition(Vector3 position) => Input.mousePosition = position;
		public static void SetTouches(params Touch[] touches) => Input.nextTouches = (Touch[])touches.Clone();
		public static void SetAcceleration(Vector3 acceleration) => Input.acceleration = acceleration;
		// inputString of the next frame
		public static void TypeText(string text) => Input.typed += text;

		public static void SetPersistentDataPath(string path) => Application.dataPathOverride = path;
		public static void SetSystemLanguage(SystemLanguage language) => Application.languageOverride = language;

		public static IReadOnlyList<string> OpenedUrls => Application.openedUrls;
		// Every Debug.LogError and script exception since the last Reset
		public static IReadOnlyList<string> LoggedErrors => Engine.errors;

		// A fresh start in the same process: all objects and assets destroyed, time, input, screen, level name, PlayerPrefs cache, URLs reset
		public static void Reset()
		{
			Engine.Reset();
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Application.Reset();
			PlayerPrefs.Reset();
			Cursor.visible = true;
		}
		// Forgets registered scenes and resources
		public static void ClearRegistrations()
		{
			Engine.scenes.Clear();
			Engine.sceneOrder.Clear();
			Resources.registered.Clear();
		}
	}
}
