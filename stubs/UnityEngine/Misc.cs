// Stand-in for the Unity engine (UnityEngine.dll): Time, Screen, Application, PlayerPrefs, Resources, Debug, GUI,
// RenderSettings, the Android bridge and device calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {

// Fixed 30 frames a second of game time.
public static class Time {
	internal const float Step = 1f / 30;
	internal static double now;
	internal static int frames;
	static float scale = 1, delta = Step;
	public static float deltaTime { get { return delta; } }
	public static float time { get { return (float)now; } }
	public static int frameCount { get { return frames; } }
	public static float timeScale { get { return scale; } set { scale = Math.Max(0, value); } }
	internal static void Reset() { now = 0; frames = 0; scale = 1; delta = Step; }
	internal static void Advance() { delta = Step * scale; now += delta; frames++; }
}

// The screen in pixels (portrait 480 x 800 unless the host sets it).
public static class Screen {
	static int w = 480, h = 800;
	/// <summary>
	/// Unity gives width and height as read-only values, while this stub lets the host set both.
	/// </summary>
	public static int width { get { return w; } set { w = value; } }
	public static int height { get { return h; } set { h = value; } }
	public static int sleepTimeout { get; set; }
}

public enum RuntimePlatform { Android = 11 }
public enum SystemLanguage { English = 10, Japanese = 22 }

public static class Application {
	/// <summary>
	/// Only stored: the frame step in Time stays fixed at a thirtieth of a second whatever value is
	/// set here.
	/// </summary>
	public static int targetFrameRate { get; set; }
	// the game is an Android build
	public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
	public static string loadedLevelName { get; internal set; } = "";
	// from the machine's locale: LANG ja* is Japanese, anything else English
	public static SystemLanguage systemLanguage {
		get { string l = Environment.GetEnvironmentVariable("LANG") ?? ""; return l.StartsWith("ja", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.Japanese : SystemLanguage.English; }
	}
}

// Typed keys in a file (PLAYERPREFS_PATH, else PlayerPrefs.txt in the working folder): one "type<TAB>key<TAB>value" a line.
public static class PlayerPrefs {
	static Dictionary<string, object> keys;
	static string Path { get { string p = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH"); return string.IsNullOrEmpty(p) ? "PlayerPrefs.txt" : p; } }
	static Dictionary<string, object> Keys {
		get {
			if (keys != null) return keys;
			keys = new Dictionary<string, object>();
			if (!File.Exists(Path)) return keys;
			foreach (string line in File.ReadAllLines(Path, Encoding.UTF8)) {
				string[] f = line.Split('\t');
				if (f.Length != 3) continue;
				string k = Unescape(f[1]), v = Unescape(f[2]);
				int i; float x;
				if (f[0] == "i" && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) keys[k] = i;
				else if (f[0] == "f" && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out x)) keys[k] = x;
				else if (f[0] == "s") keys[k] = v;
			}
			return keys;
		}
	}
	static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
	static string Unescape(string s) {
		StringBuilder b = new StringBuilder();
		for (int i = 0; i < s.Length; i++) {
			if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
			char c = s[++i];
			b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
		}
		return b.ToString();
	}
	static T Get<T>(string key, T defaultValue) { object v; return Keys.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
	public static int GetInt(string key) { return Get(key, 0); }
	public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
	public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
	public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
	public static void SetInt(string key, int value) { Keys[key] = value; }
	public static void SetFloat(string key, float value) { Keys[key] = value; }
	public static void SetString(string key, string value) { Keys[key] = value ?? ""; }
	public static void Save() {
		StringBuilder b = new StringBuilder();
		foreach (KeyValuePair<string, object> p in Keys) {
			string type = p.Value is int ? "i" : p.Value is float ? "f" : "s";
			string v = p.Value is float ? ((float)p.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(p.Value, CultureInfo.InvariantCulture);
			b.Append(type).Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(v)).Append('\n');
		}
		string dir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(Path));
		if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
		File.WriteAllText(Path, b.ToString(), new UTF8Encoding(false));
	}
	internal static void Forget() { keys = null; }
}

public static class Resources {
	static Dictionary<string, Object> blanks = new Dictionary<string, Object>();
	public static Object Load(string path) { return Load(path, typeof(Object)); }
	// what the host registered under the path, else a blank asset of the type named after the path's last part
	public static Object Load(string path, Type systemTypeInstance) {
		Object o;
		if (Host.resources.TryGetValue(path, out o) && !Object.Dead(o) && (systemTypeInstance.IsInstanceOfType(o) || systemTypeInstance == typeof(Object))) return o;
		// Unity returns null for a path with no asset, but this stub never does: a missing asset
		// becomes a blank one, cached under type and path so later loads give the same object.
		string key = systemTypeInstance.FullName + ":" + path;
		if (blanks.TryGetValue(key, out o) && !Object.Dead(o)) return o;
		string name = path.Substring(path.LastIndexOf('/') + 1);
		if (systemTypeInstance == typeof(GameObject) || systemTypeInstance == typeof(Object)) o = new GameObject(name, false);
		else if (typeof(Component).IsAssignableFrom(systemTypeInstance)) {
			GameObject g = new GameObject(name, false);
			g.Attach((Component)Activator.CreateInstance(systemTypeInstance, true));
			o = g.comps[1];
		} else { o = (Object)Activator.CreateInstance(systemTypeInstance, true); o.objName = name; }
		blanks[key] = o;
		return o;
	}
	// Assets stay loadable: an unloaded one is read again on the next Load, which here is the same object.
	public static void UnloadAsset(Object assetToUnload) {}
	public static void UnloadUnusedAssets() {}
}

// Log to standard error.
public static class Debug {
	/// <summary>
	/// This is always true here, while Unity gives true only in the editor and in development
	/// builds.
	/// </summary>
	public static bool isDebugBuild { get { return true; } }
	static void Write(string level, object message, Object context) {
		Console.Error.WriteLine(level + (message == null ? "Null" : message.ToString()) + (Object.Dead(context) ? "" : " [" + context.name + "]"));
	}
	public static void Log(object message) { Write("", message, null); }
	public static void Log(object message, Object context) { Write("", message, context); }
	public static void LogWarning(object message) { Write("Warning: ", message, null); }
	public static void LogWarning(object message, Object context) { Write("Warning: ", message, context); }
	public static void LogError(object message) { Write("Error: ", message, null); }
	public static void LogError(object message, Object context) { Write("Error: ", message, context); }
	// lines are drawn in the editor's scene view only
	public static void DrawLine(Vector3 start, Vector3 end, Color color) {}
	public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) {}
	public static void DrawRay(Vector3 start, Vector3 dir, Color color) {}
	// pauses the editor; a player goes on
	public static void Break() {}
}

// Immediate-mode GUI: nothing is drawn and nothing clicks.
public static class GUI {
	public static bool Button(Rect position, string text) { return false; }
}

public static class RenderSettings {
	public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1);
}

// The Android side: calls are recorded ("Class.method") and answer nothing.
public class AndroidJavaClass : IDisposable {
	public static readonly List<string> Calls = new List<string>();
	readonly string className;
	public AndroidJavaClass(string className) { this.className = className; }
	public void CallStatic(string methodName, params object[] args) { Calls.Add(className + "." + methodName); }
	/// <summary>
	/// No Java code runs, so every typed call returns the default of its type, which is null for
	/// strings and objects and zero for numbers.
	/// </summary>
	public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { Calls.Add(className + "." + methodName); return default(ReturnType); }
	public void Dispose() {}
}

// Vibration: nothing to shake.
public static class Handheld { public static void Vibrate() {} }
public static class iPhoneUtils { public static void Vibrate() {} }

}
