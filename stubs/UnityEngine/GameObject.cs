// Stand-in for the Unity engine: GameObject (components, activity, tags, layers, messages, lookups).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset = Engine.assetDepth > 0, keep;
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which reports an error when the tag
		/// is not defined in the project's tag list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is stored here, unlike Unity, which reports an error for layers outside 0 to 31.
		/// </summary>
		public int layer { get; set; }
		public bool activeSelf { get; internal set; } = true;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Engine.all.Add(this);
			AddRaw(typeof(Transform));
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform => (Transform)components[0];
		public bool activeInHierarchy => activeSelf && (transform.parentT == null || transform.parentT.go.activeInHierarchy);
		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			Engine.ActivityChanged(this, was);
		}

		// A new component, without Awake or required components (the copier fills it in)
		internal Component AddRaw(Type type)
		{
			GameObject prev = Engine.newOwner;
			Engine.newOwner = this;
			Component c;
			try { c = (Component)Activator.CreateInstance(type, true); }
			finally { Engine.newOwner = prev; }
			components.Add(c);
			if (c is MonoBehaviour m && !isAsset) { Engine.behaviours.Add(m); Engine.Activate(m); }
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform) || type.IsAbstract) { Debug.LogError("AddComponent: cannot add " + type.Name); return null; }
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!r.type.IsAbstract && GetComponent(r.type) == null) AddComponent(r.type);
			return AddRaw(type);
		}

		public T GetComponent<T>() { foreach (Component c in components) if (c is T t) return t; return default; }
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		// By class name (the class or one of its bases)
		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type) return c;
			return null;
		}

		// Self first, then children depth-first; active objects only
		public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T));
		/// <summary>
		/// Unity also has an overload taking includeInactive; here inactive objects are always
		/// skipped, so an inactive object gives null even for its own components.
		/// </summary>
		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			Component c = GetComponent(type);
			foreach (Transform t in transform.children) { if (c != null) break; c = t.go.GetComponentInChildren(type); }
			return c;
		}

		// Self, then children depth-first; active objects only
		public T[] GetComponentsInChildren<T>()
		{
			var list = new List<T>();
			Collect(list);
			return list.ToArray();
		}
		void Collect<T>(List<T> list)
		{
			if (!activeInHierarchy) return;
			list.AddRange(components.OfType<T>());
			foreach (Transform t in transform.children) t.go.Collect(list);
		}

		// Calls methodName on every MonoBehaviour of this (active) object
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		// The same on this object and every parent
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			for (Transform t = transform; t != null; t = t.parentT) any |= t.go.Deliver(methodName, value);
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessageUpwards(string methodName, SendMessageOptions options) => SendMessageUpwards(methodName, null, options);

		bool Deliver(string methodName, object value)
		{
			if (!activeInHierarchy) return false;
			bool any = false;
			foreach (Component c in components.ToArray())
			{
				MethodInfo m = c is MonoBehaviour ? Engine.FindMessage(c.GetType(), methodName, value) : null;
				if (m == null) continue;
				any = true;
				Engine.Invoke(m, c, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			return any;
		}

		// Active scene object by name, or by path "root/child/..."
		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/', 2);
			bool rootOnly = name.StartsWith("/");
			foreach (GameObject g in Engine.all)
			{
				if (g.isAsset || g.destroyed || !g.activeInHierarchy || g.name != parts[0]) continue;
				if (rootOnly && g.transform.parentT != null) continue;
				if (parts.Length == 1) return g;
				Transform t = g.transform.FindChild(parts[1]);
				if (t != null && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws
		/// for a tag missing from the tag list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) =>
			Engine.all.Where(g => !g.isAsset && !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
	}
}
