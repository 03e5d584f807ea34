// Stand-in for the Unity engine: Object (null rule, Instantiate, Destroy, Find), Component and Behaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal int id = ++lastId;
		internal bool destroyed, destroyQueued;
		string objName = "";

		// A component shares its GameObject's name
		public string name
		{
			get => this is Component c && c.go != null ? c.go.name : objName;
			set { if (this is Component c && c.go != null) c.go.name = value; else objName = value ?? ""; }
		}
		public int GetInstanceID() => id;
		public override string ToString() => name + " (" + GetType().FullName + ")";

		// Unity's null rule: a destroyed object equals null
		static bool Alive(Object o) => !(o is null) && !o.destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b)
		{
			if (a is null || b is null) return !Alive(a) && !Alive(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is null ? !Alive(this) : ReferenceEquals(this, o);
		public override int GetHashCode() => id;

		// Memberwise copy with a fresh identity (assets such as materials)
		internal virtual Object Duplicate()
		{
			Object o = (Object)MemberwiseClone();
			o.id = ++lastId;
			o.destroyQueued = false;
			return o;
		}

		public static Object Instantiate(Object original) => Copy(original, null);
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Copy(original, (position, rotation));

		static Object Copy(Object original, (Vector3 p, Quaternion r)? place)
		{
			if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.go;
			if (src == null) { Object d = original.Duplicate(); d.name = original.name + "(Clone)"; return d; }
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			Engine.building++;
			try
			{
				GameObject copy = CopyTree(src, null, map);
				foreach (var pair in map)
					if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
				copy.name = src.name + "(Clone)";
				copy.transform.position = place?.p ?? src.transform.position;
				copy.transform.rotation = place?.r ?? src.transform.rotation;
				return map[original];
			}
			finally { Engine.EndBuild(); }
		}

		// New objects and components mirroring src's hierarchy, in hierarchy order
		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			var d = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			d.activeSelf = src.activeSelf;
			map[src] = d;
			map[src.transform] = d.transform;
			Transform t = d.transform, s = src.transform;
			t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			foreach (Component c in src.components)
				if (!(c is Transform)) map[c] = d.AddRaw(c.GetType());
			foreach (Transform child in s.children) CopyTree(child.go, t, map);
			return d;
		}

		// Every field of the component's own classes; references into the copied hierarchy follow the copy
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			// Unity copies only serialized fields; this stub copies every instance field, private
			// and non-serialized ones included, and shares plain class instances and dictionaries
			// by reference, where Unity makes copies of serialized class values.
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(dst, Remap(f.GetValue(src), map));
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case Object o: return map.TryGetValue(o, out Object r) ? r : o;
				case Array a:
					Array n = (Array)a.Clone();
					if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
						for (int i = 0; i < a.Length; i++) n.SetValue(Remap(a.GetValue(i), map), i);
					return n;
				case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
					IList nl = (IList)Activator.CreateInstance(v.GetType(), l.Count);
					foreach (object e in l) nl.Add(Remap(e, map));
					return nl;
				default: return v;
			}
		}

		// Destroyed at the end of the current frame
		public static void Destroy(Object obj)
		{
			// Unity's Destroy also takes a delay in seconds; here the object is always queued for
			// the end of the current frame.
			if (!Alive(obj) || obj.destroyQueued) return;
			obj.destroyQueued = true;
			Engine.toDestroy.Add(obj);
		}
		public static void DestroyImmediate(Object obj) { if (Alive(obj)) Engine.DestroyNow(obj); }

		// Keeps the root GameObject across scene loads
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.go;
			// Unity honours DontDestroyOnLoad only for root objects and warns for a child; this
			// stub instead marks the child's root to be kept.
			if (g != null) g.transform.root.go.keep = true;
		}

		// Live, active scene objects only
		public static Object[] FindObjectsOfType(Type type) => System.Linq.Enumerable.ToArray(Engine.Live(type));
		public static Object FindObjectOfType(Type type) { foreach (Object o in Engine.Live(type)) return o; return null; }
	}

	public class Component : Object
	{
		internal GameObject go = Engine.newOwner;
		public GameObject gameObject => go;
		public Transform transform => go.transform;

		public T GetComponent<T>() => go.GetComponent<T>();
		public Component GetComponent(Type type) => go.GetComponent(type);
		public Component GetComponent(string type) => go.GetComponent(type);
		public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
		public Component GetComponentInChildren(Type t) => go.GetComponentInChildren(t);

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessage(methodName, value, options);
		public void SendMessage(string methodName, SendMessageOptions options) => go.SendMessage(methodName, null, options);
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => go.SendMessageUpwards(methodName, value, options);
		public void SendMessageUpwards(string methodName, SendMessageOptions options) => go.SendMessageUpwards(methodName, null, options);
	}

	public class Behaviour : Component { }
}
