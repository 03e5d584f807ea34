// Stand-in for the Unity engine: time, input, screen, application, player prefs, system info, logging, resources, profiler.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	// Advanced by Host.Frame
	public static class Time
	{
		static double now;
		static readonly System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
		static float scale = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time => (float)now;
		// Wall-clock seconds since the start (Host.Reset), whatever the frames' durations
		public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
		public static int frameCount { get; private set; }
		public static float timeScale { get => scale; set => scale = Math.Max(0f, value); }
		internal static void Advance(float unscaled)
		{
			frameCount++;
			unscaledDeltaTime = unscaled;
			deltaTime = unscaled * scale;
			now += deltaTime;
		}
		internal static void Reset() { now = 0; clock.Restart(); deltaTime = unscaledDeltaTime = 0f; frameCount = 0; scale = 1f; }
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	// Fed by the host; Down/Up hold for the one frame in which the state changed
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), released = new HashSet<KeyCode>(),
			down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static Touch[] current = new Touch[0];
		internal static Touch[] nextTouches;
		internal static string typed = "";

		public static bool GetKey(KeyCode key) => held.Contains(key) || down.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }
		public static string inputString { get; private set; } = "";
		public static int touchCount => current.Length;
		public static Touch[] touches => (Touch[])current.Clone();

		internal static void Set(KeyCode key, bool isDown)
		{
			if (isDown ? held.Add(key) : held.Remove(key)) (isDown ? pressed : released).Add(key);
		}
		internal static void NextFrame()
		{
			down.Clear(); down.UnionWith(pressed); pressed.Clear();
			up.Clear(); up.UnionWith(released); released.Clear();
			inputString = typed;
			typed = "";
			if (nextTouches != null) { current = nextTouches; nextTouches = null; }
			else // touches the host did not renew: ended ones go, the others stand still
				current = current.Where(t => t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
					.Select(t => { t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; return t; }).ToArray();
		}
		internal static void Reset()
		{
			held.Clear(); pressed.Clear(); released.Clear(); down.Clear(); up.Clear();
			current = new Touch[0]; nextTouches = null; typed = inputString = "";
			mousePosition = acceleration = Vector3.zero;
		}
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public override string ToString() => width + " x " + height;
	}

	public static class Screen
	{
		static readonly int[] sizes = { 800, 600, 1024, 768, 1280, 720, 1280, 800, 1366, 768, 1440, 900, 1600, 900, 1680, 1050, 1920, 1080, 1920, 1200 };
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static bool fullScreen { get; set; }
		/// <summary>
		/// A fixed list of common sizes, whereas Unity reports the modes the connected display
		/// supports.
		/// </summary>
		public static Resolution[] resolutions =>
			Enumerable.Range(0, sizes.Length / 2).Select(i => new Resolution { width = sizes[2 * i], height = sizes[2 * i + 1] }).ToArray();
		public static void SetResolution(int width, int height, bool fullscreen)
		{
			// Screen.width and height change at once here, whereas Unity applies a resolution
			// switch only after the current frame ends.
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
		internal static void Reset() { width = 1280; height = 720; fullScreen = false; }
	}

	public static class Application
	{
		internal static string dataPathOverride;
		internal static SystemLanguage? languageOverride;
		internal static readonly List<string> openedUrls = new List<string>();

		public static string loadedLevelName { get; internal set; } = "";
		/// <summary>
		/// Always LinuxPlayer, whichever system the program runs on, whereas Unity reports the
		/// platform actually running.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;

		// Host setting, else UNITY_PERSISTENT_DATA_PATH, else <local app data>/VoodooDoodle; created if missing
		public static string persistentDataPath
		{
			get
			{
				string p = dataPathOverride ?? Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(p))
				{
					string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
					p = Path.Combine(string.IsNullOrEmpty(local) ? Path.GetTempPath() : local, "VoodooDoodle");
				}
				Directory.CreateDirectory(p);
				return p;
			}
		}

		// Host setting, else UNITY_SYSTEM_LANGUAGE (a SystemLanguage name), else the UI culture
		public static SystemLanguage systemLanguage
		{
			get
			{
				if (languageOverride.HasValue) return languageOverride.Value;
				if (Enum.TryParse(Environment.GetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE"), true, out SystemLanguage env)) return env;
				return FromCulture(CultureInfo.CurrentUICulture);
			}
		}
		// ISO codes in SystemLanguage order (Afrikaans .. Vietnamese)
		static readonly string[] codes = "af ar eu be bg ca zh cs da nl en et fo fi fr de el he hu is id it ja ko lv lt no pl pt ro ru sr sk sl es sv th tr uk vi".Split(' ');
		static SystemLanguage FromCulture(CultureInfo c)
		{
			string code = c.TwoLetterISOLanguageName;
			if (code == "zh")
			{
				string n = c.Name;
				return n.Contains("Hant") || n.EndsWith("TW") || n.EndsWith("HK") || n.EndsWith("MO") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
			}
			if (code == "nb" || code == "nn") code = "no";
			if (code == "hr" || code == "bs") code = "sr";
			int i = Array.IndexOf(codes, code);
			return i < 0 ? SystemLanguage.Unknown : (SystemLanguage)i;
		}

		// Recorded for the host (Host.OpenedUrls) and printed
		public static void OpenURL(string url)
		{
			// Only recorded and printed: unlike Unity, no browser or handler is opened.
			openedUrls.Add(url);
			Console.WriteLine("[OpenURL] " + url);
		}
		// Both swap the scene after the current frame
		public static void LoadLevel(string name) => Engine.RequestLoad(name, null);
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			var op = new AsyncOperation();
			Engine.RequestLoad(levelName, op);
			return op;
		}
		internal static void Reset() { loadedLevelName = ""; openedUrls.Clear(); }
	}

	// Kept in <persistentDataPath>/PlayerPrefs.txt, one "key<TAB>type<TAB>value" line each (escaped), written on each change
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string file;

		static Dictionary<string, string> Data
		{
			get
			{
				string f = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
				if (values != null && f == file) return values;
				file = f;
				values = new Dictionary<string, string>();
				if (File.Exists(f))
					foreach (string line in File.ReadAllLines(f))
					{
						string[] p = line.Split('\t');
						if (p.Length == 3 && p[1] == "s") values[Unescape(p[0])] = Unescape(p[2]);
					}
				return values;
			}
		}
		public static string GetString(string key, string defaultValue) => Data.TryGetValue(key, out string v) ? v : defaultValue;
		public static void SetString(string key, string value) { Data[key] = value ?? ""; Save(); }
		public static void Save()
		{
			Dictionary<string, string> d = Data;
			File.WriteAllLines(file, d.Select(kv => Escape(kv.Key) + "\ts\t" + Escape(kv.Value)));
		}
		internal static void Reset() => values = null;

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			var b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}
	}

	public static class SystemInfo
	{
		static string id;
		// SHA1 of /etc/machine-id (or the machine name): stable for the machine
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (id != null) return id;
				string src = null;
				try { src = File.ReadAllText("/etc/machine-id").Trim(); } catch (Exception) { }
				if (string.IsNullOrEmpty(src)) src = Environment.MachineName;
				return id = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(src))).ToLowerInvariant();
			}
		}
	}

	public static class Debug
	{
		static string Text(object m) => m?.ToString() ?? "Null";
		public static void Log(object message) => Console.WriteLine(Text(message));
		public static void LogError(object message)
		{
			Engine.errors.Add(Text(message));
			Console.WriteLine("Error: " + Text(message));
		}
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}

	public static class Handheld
	{
		// Nothing here ever shows an activity indicator, so there is none to stop
		public static void StopActivityIndicator() { }
	}

	// Host-registered assets first, then text files under the game's Resources folders (copied next to the program)
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		// Loaded text assets, held weakly: one nobody uses any more is freed by the GC
		static readonly Dictionary<string, WeakReference<TextAsset>> loaded = new Dictionary<string, WeakReference<TextAsset>>(StringComparer.OrdinalIgnoreCase);
		static Dictionary<string, string> files;

		internal static string Normalize(string path) => path.Replace('\\', '/').Trim('/');

		public static Object Load(string path)
		{
			path = Normalize(path);
			if (registered.TryGetValue(path, out Object o) && o) return o;
			if (loaded.TryGetValue(path, out WeakReference<TextAsset> w) && w.TryGetTarget(out TextAsset t)) return t;
			if (!Index().TryGetValue(path, out string f)) return null;
			// Every file comes back as a TextAsset, whatever its extension, whereas Unity loads
			// images, audio and other kinds as their own asset types.
			t = new TextAsset(File.ReadAllBytes(f)) { name = Path.GetFileNameWithoutExtension(f) };
			loaded[path] = new WeakReference<TextAsset>(t);
			return t;
		}
		// "<relative path without extension>" -> file, over every folder named Resources under the program's folder
		static Dictionary<string, string> Index()
		{
			if (files != null) return files;
			files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			foreach (string dir in Directory.EnumerateDirectories(AppContext.BaseDirectory, "Resources", SearchOption.AllDirectories).OrderBy(d => d, StringComparer.Ordinal))
				foreach (string f in Directory.EnumerateFiles(dir, "*", SearchOption.AllDirectories).OrderBy(d => d, StringComparer.Ordinal))
				{
					if (f.EndsWith(".meta", StringComparison.Ordinal)) continue;
					string rel = Path.GetRelativePath(dir, f).Replace('\\', '/');
					files.TryAdd(rel.Substring(0, rel.Length - Path.GetExtension(rel).Length), f);
				}
			return files;
		}

		// Drops a loaded text asset; the next Load reads the file again
		public static void UnloadAsset(Object assetToUnload)
		{
			if (assetToUnload is GameObject || assetToUnload is Component)
			{
				Debug.LogError("UnloadAsset may only be used on individual assets and can not be used on GameObject's / Components or AssetBundles");
				return;
			}
			foreach (var kv in loaded.ToArray())
				if (kv.Value.TryGetTarget(out TextAsset t) && t == assetToUnload) loaded.Remove(kv.Key);
		}
		// Unused assets are the ones only the weak cache still holds: a collection frees them
		public static AsyncOperation UnloadUnusedAssets()
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
			foreach (var kv in loaded.ToArray()) if (!kv.Value.TryGetTarget(out _)) loaded.Remove(kv.Key);
			// The collection has already run when this returns, so the operation is done at once,
			// whereas Unity's operation finishes over later frames.
			return new AsyncOperation { isDone = true, progress = 1f };
		}
	}
}

namespace UnityEngine.Profiling
{
	public static class Profiler
	{
		// Managed heap in use
		public static uint GetTotalAllocatedMemory() => (uint)Math.Min(GC.GetTotalMemory(false), uint.MaxValue);
	}
}
