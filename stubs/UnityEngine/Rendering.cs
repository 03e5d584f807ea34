// Stand-in for the Unity engine: rendering components and assets (renderers, materials, meshes, text, textures, camera, animation, text assets). They keep their values; nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material[] shared = new Material[0];
		public bool enabled { get; set; } = true;

		public Material sharedMaterial
		{
			get => shared.Length > 0 ? shared[0] : null;
			set { if (shared.Length == 0) shared = new Material[1]; shared[0] = value; }
		}
		public Material[] sharedMaterials { get => (Material[])shared.Clone(); set => shared = (Material[])(value ?? new Material[0]).Clone(); }
		// This renderer's own copy of the shared material, made on first access
		public Material material { get => Own(0); set => sharedMaterial = value; }
		public Material[] materials
		{
			get { for (int i = 0; i < shared.Length; i++) Own(i); return (Material[])shared.Clone(); }
			set => sharedMaterials = value;
		}
		Material Own(int i)
		{
			if (i >= shared.Length || shared[i] == null || shared[i].owner == this) return i < shared.Length ? shared[i] : null;
			return shared[i] = new Material(shared[i]) { owner = this, name = shared[i].name + " (Instance)" };
		}

		// World-space box around the mesh (a point at the position when there is none)
		public Bounds bounds
		{
			get
			{
				Mesh mesh = GetComponent<MeshFilter>()?.sharedMesh;
				Transform t = transform;
				if (mesh == null) return new Bounds(t.position, Vector3.zero);
				Vector3 lo = mesh.bounds.min, hi = mesh.bounds.max;
				return Bounds.FromPoints(Enumerable.Range(0, 8).Select(i =>
					t.ToWorld(new Vector3((i & 1) == 0 ? lo.x : hi.x, (i & 2) == 0 ? lo.y : hi.y, (i & 4) == 0 ? lo.z : hi.z))));
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> known = new Dictionary<string, Shader>();
		Shader(string name) { this.name = name; }
		// One shader object per name
		public static Shader Find(string name)
		{
			// An unknown name still gets a new shader, whereas Unity's Shader.Find returns null
			// for a shader it cannot find.
			if (!known.TryGetValue(name, out Shader s)) known[name] = s = new Shader(name);
			return s;
		}
	}

	// Named properties; a new material has _Color (white) and _MainTex
	public class Material : Object
	{
		internal Renderer owner;
		internal Shader shader;
		readonly Dictionary<string, object> props = new Dictionary<string, object> { ["_Color"] = Color.white, ["_MainTex"] = null };
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			props = new Dictionary<string, object>(source.props);
			offsets = new Dictionary<string, Vector2>(source.offsets);
			scales = new Dictionary<string, Vector2>(source.scales);
		}
		internal override Object Duplicate() => new Material(this);

		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => props.TryGetValue("_MainTex", out object t) ? t as Texture : null; set => props["_MainTex"] = value; }
		public bool HasProperty(string propertyName) => props.ContainsKey(propertyName);
		public Color GetColor(string propertyName) => props.TryGetValue(propertyName, out object v) && v is Color c ? c : default;
		public void SetColor(string propertyName, Color color) => props[propertyName] = color;
		public void SetFloat(string propertyName, float value) => props[propertyName] = value;
		public Vector2 GetTextureOffset(string propertyName) => offsets.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.zero;
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; props.TryAdd(propertyName, null); }
		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; props.TryAdd(propertyName, null); }
	}

	// Arrays are copied in and out, as Unity does
	public sealed class Mesh : Object
	{
		Vector3[] verts = new Vector3[0];
		Vector2[] uvs = new Vector2[0];
		int[] tris = new int[0];
		internal MeshFilter owner;
		static T[] Copy<T>(T[] a) => a == null ? new T[0] : (T[])a.Clone();

		public Vector3[] vertices { get => Copy(verts); set => verts = Copy(value); }
		public Vector2[] uv { get => Copy(uvs); set => uvs = Copy(value); }
		// Setting triangles recalculates the bounds
		public int[] triangles { get => Copy(tris); set { tris = Copy(value); RecalculateBounds(); } }
		public Bounds bounds { get; set; }
		public void RecalculateBounds() => bounds = Bounds.FromPoints(verts);
		public void Clear()
		{
			verts = new Vector3[0]; uvs = new Vector2[0]; tris = new int[0];
			bounds = default;
		}
		internal override Object Duplicate() { var m = (Mesh)base.Duplicate(); m.owner = null; return m; }
	}

	public sealed class MeshFilter : Component
	{
		Mesh shared;
		public Mesh sharedMesh { get => shared; set => shared = value; }
		// This filter's own copy of the shared mesh, made on first access (a new mesh when there is none)
		public Mesh mesh
		{
			get
			{
				if (shared == null) shared = new Mesh { owner = this };
				else if (shared.owner != this) { var m = (Mesh)shared.Duplicate(); m.name = shared.name + " Instance"; m.owner = this; shared = m; }
				return shared;
			}
			set => shared = value;
		}
	}

	public sealed class Font : Object
	{
		public Material material { get; set; }
	}

	[RequireComponent(typeof(MeshRenderer))]
	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Font font { get; set; }
		public TextAnchor anchor { get; set; } = TextAnchor.UpperLeft;
		public float characterSize { get; set; } = 1f;
		public int fontSize { get; set; }
	}

	public class Texture : Object
	{
		internal int w, h;
		public int width => w;
		public int height => h;
	}

	// Pixels start as the blank placeholder (transparent white) until the host sets them
	public sealed class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height) { w = width; h = height; pixels = new Color[w * h]; Array.Fill(pixels, new Color(1f, 1f, 1f, 0f)); }
		void Check(int x, int y, int blockWidth, int blockHeight)
		{
			if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > w || y + blockHeight > h)
				throw new ArgumentException("Texture rectangle is out of bounds (" + x + "," + y + " " + blockWidth + "x" + blockHeight + " in " + w + "x" + h + ")");
		}
		// Rows from the bottom, as Unity gives them
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Check(x, y, blockWidth, blockHeight);
			var block = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++) Array.Copy(pixels, (y + j) * w + x, block, j * blockWidth, blockWidth);
			return block;
		}
		public void SetPixels(Color[] colors)
		{
			if (colors == null || colors.Length != pixels.Length) throw new ArgumentException("SetPixels: the array must hold " + pixels.Length + " colours");
			Array.Copy(colors, pixels, pixels.Length);
		}
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = color; }
	}

	// Renders nothing; an orthographic camera maps the screen to the world for real
	public sealed class Camera : Behaviour
	{
		public float nearClipPlane { get; set; } = 0.3f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			// The orthographic mapping is used even when orthographic is false, where Unity would
			// apply a perspective projection from the field of view; the screen's width-to-height
			// ratio comes only from Screen.width and Screen.height.
			float unitsPerPixel = orthographicSize * 2f / Screen.height;
			Vector3 local = new Vector3((position.x - Screen.width * 0.5f) * unitsPerPixel, (position.y - Screen.height * 0.5f) * unitsPerPixel, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float pixelsPerUnit = Screen.height / (orthographicSize * 2f);
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(local.x * pixelsPerUnit + Screen.width * 0.5f, local.y * pixelsPerUnit + Screen.height * 0.5f, local.z);
		}
	}

	// No clips are played here: it keeps which one was asked for
	public sealed class Animation : Behaviour
	{
		string playing;
		/// <summary>
		/// Always returns true and keeps reporting the clip as playing until another Play call,
		/// whereas Unity returns false for a missing clip and stops when the clip ends.
		/// </summary>
		public bool Play(string animation) { playing = animation; return true; }
		public bool IsPlaying(string animation) => playing == animation;
	}

	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
		internal TextAsset(byte[] bytes) { data = bytes; }
		public string text => Decode(data);
		// UTF-8 unless a byte-order mark says otherwise
		internal static string Decode(byte[] b) => new StreamReader(new MemoryStream(b), Encoding.UTF8, true).ReadToEnd();
	}
}
