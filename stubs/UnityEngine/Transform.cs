// Stand-in for the Unity engine: Transform (hierarchy, local and world position / rotation / scale).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		// Local point to world (parent chain of translate * rotate * scale)
		internal Vector3 ToWorld(Vector3 p)
		{
			Vector3 v = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentT == null ? v : parentT.ToWorld(v);
		}
		internal Vector3 ToLocal(Vector3 p)
		{
			if (parentT != null) p = parentT.ToLocal(p);
			return Vector3.Scale(Quaternion.Inverse(localRotation) * (p - localPosition), Inv(localScale));
		}
		static Vector3 Inv(Vector3 s) => new Vector3(s.x != 0f ? 1f / s.x : 0f, s.y != 0f ? 1f / s.y : 0f, s.z != 0f ? 1f / s.z : 0f);

		public Vector3 position
		{
			get => parentT == null ? localPosition : parentT.ToWorld(localPosition);
			set => localPosition = parentT == null ? value : parentT.ToLocal(value);
		}
		public Quaternion rotation
		{
			get => parentT == null ? localRotation : parentT.rotation * localRotation;
			set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
		}
		/// <summary>
		/// Multiplies the scales axis by axis and ignores rotation, unlike Unity, whose lossyScale
		/// follows the world matrix: a parent scaled (2,1,1) and turned 90° about z gives a child
		/// (2,1,1) here and about (1,2,1) in Unity.
		/// </summary>
		public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

		public Transform root => parentT == null ? this : parentT.root;
		public Transform parent { get => parentT; set => SetParent(value, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentT) return;
			for (Transform t = p; t != null; t = t.parentT)
				if (t == this) { Debug.LogError("Cannot make " + name + " a child of itself"); return; }
			bool was = go.activeInHierarchy;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				localScale = p == null ? ws : Vector3.Scale(ws, Inv(p.lossyScale));
			}
			Engine.ActivityChanged(go, was);
		}

		// Turns about the object's own axes
		public void Rotate(Vector3 eulerAngles) => localRotation = localRotation * Quaternion.Euler(eulerAngles);
		// Turns in place about a world axis, by angle degrees
		public void RotateAround(Vector3 axis, float angle) => rotation = Quaternion.AngleAxis(angle, axis) * rotation;

		public int childCount => children.Count;
		public int GetChildCount() => children.Count;
		public Transform GetChild(int index) => children[index];
		// Child by name or path "a/b" (inactive ones too)
		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.children) if (c.name == part) { found = c; break; }
				if ((t = found) == null) return null;
			}
			return t;
		}
		/// <summary>
		/// Enumerates a copy of the child list, taken at the call, unlike Unity, which reads the
		/// live children by index.
		/// </summary>
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}
}
