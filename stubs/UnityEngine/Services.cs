// Stand-in for the Unity engine: Debug, Application, Screen, SystemInfo, QualitySettings, PlayerPrefs and small utilities.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }
	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian = 18, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Debug
	{
		/// <summary>
		/// This always returns true here, whereas Unity gives true only in the editor and in
		/// development builds.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
		static void Write(string type, object message) { if (Engine.LogToConsole) Console.Error.WriteLine("[" + type + "] " + (message ?? "Null")); }
		public static void Log(object message) { Write("Log", message); }
		public static void LogWarning(object message) { Write("Warning", message); }
		public static void LogError(object message) { Write("Error", message); }
		public static void LogException(Exception exception) { Write("Exception", exception); }
	}

	public static class StackTraceUtility
	{
		public static string ExtractStackTrace() { return new System.Diagnostics.StackTrace(1, true).ToString(); }
	}

	public static class Application
	{
		public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);
		public static string persistentDataPath { get { Directory.CreateDirectory(Engine.DataPath); return Engine.DataPath; } }
		public static string streamingAssetsPath { get { return Engine.StreamingAssetsPath; } }
		/// <summary>
		/// Platform and version are settable here, with fixed defaults, whereas in Unity both are
		/// read-only and report the running build.
		/// </summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static bool isEditor { get { return false; } }
		public static string version { get; set; } = "1.0.0";
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string OpenedURL { get; private set; }
		/// <summary>
		/// This only records and logs the URL, whereas Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { OpenedURL = url; Debug.Log("OpenURL " + url); }
		public static void Quit() { Engine.Quit(); }
		// No advertising identifier exists here: the request is refused, as on a platform without one.
		public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod) { return false; }
	}

	public static class Screen
	{
		/// <summary>
		/// Width and height are settable fixed values here, whereas in Unity they are read-only and
		/// report the real display.
		/// </summary>
		public static int width { get; set; } = 1080;
		public static int height { get; set; } = 1920;
		public static float dpi { get; set; } = 420f;
		/// <summary>
		/// The fullscreen argument is ignored and the size changes at once, whereas Unity applies
		/// the new resolution at the end of the frame.
		/// </summary>
		public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// The model is fixed text, and graphicsMemorySize below is a fixed 1024, whereas Unity
		/// reports the real hardware.
		/// </summary>
		public static string deviceModel { get { return "Stand-in device"; } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static string deviceUniqueIdentifier
		{
			get
			{
				string f = Path.Combine(Application.persistentDataPath, "device-id");
				if (!File.Exists(f)) File.WriteAllText(f, Guid.NewGuid().ToString("N"));
				return File.ReadAllText(f).Trim();
			}
		}
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
		public static int graphicsMemorySize { get { return 1024; } }
	}

	public static class QualitySettings
	{
		/// <summary>
		/// This does nothing here, whereas Unity switches the active quality level.
		/// </summary>
		public static void SetQualityLevel(int index) { }
	}

	public sealed class LightmapData { }
	public static class LightmapSettings { public static LightmapData[] lightmaps { get; set; } = new LightmapData[0]; }
	public static class StaticBatchingUtility
	{
		/// <summary>
		/// This is empty here, whereas Unity combines the static meshes under the root for
		/// batching.
		/// </summary>
		public static void Combine(GameObject staticBatchRoot) { }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();
		static bool s_loaded, s_dirty;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, object> Values { get { if (!s_loaded) Load(); return s_values; } }

		internal static void Load()
		{
			s_values.Clear(); s_loaded = true; s_dirty = false;
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
				s_values[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
			}
		}
		internal static void Flush() { if (s_dirty) Save(); }
		public static void Save()
		{
			if (!s_loaded) return;
			var sb = new StringBuilder();
			foreach (var kv in s_values)
			{
				string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(t).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString());
			s_dirty = false;
		}
		static string Escape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i += 30000) sb.Append(Uri.EscapeDataString(s.Substring(i, Math.Min(30000, s.Length - i))));
			return sb.ToString();
		}
		static void Set(string key, object v) { Values[key] = v; s_dirty = true; }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (Values.Remove(key)) s_dirty = true; }
		public static void DeleteAll() { Values.Clear(); s_dirty = true; }
	}

	public class TextAsset : Object
	{
		readonly byte[] m_bytes;
		internal TextAsset(byte[] bytes) { m_bytes = bytes; }
		public byte[] bytes { get { return m_bytes; } }
		public string text
		{
			get
			{
				int skip = m_bytes.Length >= 3 && m_bytes[0] == 0xEF && m_bytes[1] == 0xBB && m_bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_bytes, skip, m_bytes.Length - skip);
			}
		}
		public override string ToString() { return text; }
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public class GUIStyleState { public Color textColor { get; set; } }
	public class GUIStyle
	{
		public int fontSize { get; set; }
		public TextAnchor alignment { get; set; }
		public GUIStyleState normal { get; } = new GUIStyleState();
	}
	// Immediate-mode GUI draws nothing here.
	public static class GUI
	{
		public static void Label(Rect position, string text, GUIStyle style) { }
	}
}
