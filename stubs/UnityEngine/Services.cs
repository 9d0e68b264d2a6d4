// Stand-in for UnityEngine's static services: Time, Screen, Input, Application, Resources, PlayerPrefs, Debug, SystemInfo.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {
	// Counted from the frames run, not from the wall clock.
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale = 1f;

		internal static void Reset() {
			deltaTime = realtimeSinceStartup = 0;
			timeScale = 1f;
		}
	}

	public static class Screen {
		/// <summary>
		/// These are fixed values and can be set. Unity's width, height and dpi are read-only
		/// properties that report the real display.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
		public static float dpi = 240f;
	}

	/// <summary>
	/// Only Escape is defined here, unlike Unity's KeyCode, which lists every key and button.
	/// </summary>
	public enum KeyCode { Escape = 27 }

	// This device has no gyroscope: it stays off.
	public class Gyroscope {
		public bool enabled { get { return false; } set {} }
	}

	public static class Input {
		public static Gyroscope gyro = new Gyroscope();
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();

		// True in the frame the key went down; a held key is down once.
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

		// "Mouse X" / "Mouse Y": the drag of this frame, in pixels.
		public static float GetAxis(string axisName) {
			// Any name with no value this frame gives 0 here. Unity throws an ArgumentException
			// for an axis that is not set up in its input settings.
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		public static void SetKey(KeyCode key, bool down) {
			if (down) {
				if (keys.Add(key)) {
					keysDown.Add(key);
				}
			} else {
				keys.Remove(key);
			}
		}

		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		internal static void EndFrame() {
			axes.Clear();
			keysDown.Clear();
		}
		internal static void Reset() {
			axes.Clear();
			keys.Clear();
			keysDown.Clear();
		}
	}

	public enum RuntimePlatform { Android }

	public static class Application {
		/// <summary>
		/// This always gives Android. Unity reports the platform it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string loadedLevelName { get; internal set; } = "";

		// The project's asset folder: the one that holds Resources.
		public static string dataPath {
			get { return Player.resourcesFolder == null ? "" : Path.GetDirectoryName(Path.GetFullPath(Player.resourcesFolder).TrimEnd('/', '\\')); }
		}

		// The scene is built at the start of the next frame.
		public static void LoadLevel(string name) { Player.LoadLevel(name, null); }
		public static AsyncOperation LoadLevelAsync(string name) {
			AsyncOperation op = new AsyncOperation();
			Player.LoadLevel(name, op);
			return op;
		}

		// The host ends the program after this frame; scripts get OnApplicationQuit at its end.
		public static void Quit() {
			Player.quitRequested = true;
			PlayerPrefs.Save();
		}
	}

	public static class Resources {
		// A prefab the host registered under the path, else <resourcesFolder>/<path>.txt as text.
		public static Object Load(string path) {
			GameObject prefab;
			if (Player.prefabs.TryGetValue(path, out prefab)) {
				return prefab;
			}
			if (Player.resourcesFolder == null) {
				return null;
			}
			string file = Path.Combine(Player.resourcesFolder, path + ".txt");
			if (!File.Exists(file)) {
				return null;
			}
			TextAsset text = new TextAsset(File.ReadAllText(file));
			text.name = Path.GetFileName(path);
			return text;
		}

		public static AsyncOperation UnloadUnusedAssets() {
			// Nothing is unloaded here, and the operation is done at once. Unity's version frees
			// unreferenced assets asynchronously.
			AsyncOperation op = new AsyncOperation();
			op.done = true;
			return op;
		}
	}

	// Kept in Player.prefsFile, one "key<TAB>type<TAB>value" line each; written at the end of each
	// frame that changed them and on Save.
	public static class PlayerPrefs {
		static Dictionary<string, object> data;
		static string loadedFrom;
		static bool dirty;

		static Dictionary<string, object> Data {
			get {
				if (data == null || loadedFrom != Player.prefsFile) {
					Flush();
					data = new Dictionary<string, object>();
					loadedFrom = Player.prefsFile;
					if (loadedFrom != null && File.Exists(loadedFrom)) {
						foreach (string line in File.ReadAllLines(loadedFrom)) {
							string[] f = line.Split('\t');
							if (f.Length == 3) {
								string key = Unescape(f[0]);
								if (f[1] == "i") {
									data[key] = int.Parse(f[2], CultureInfo.InvariantCulture);
								} else if (f[1] == "f") {
									data[key] = float.Parse(f[2], CultureInfo.InvariantCulture);
								} else {
									data[key] = Unescape(f[2]);
								}
							}
						}
					}
				}
				return data;
			}
		}

		static T Get<T>(string key, T defaultValue) {
			object v;
			return Data.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}

		static void Set(string key, object value) {
			Data[key] = value;
			dirty = true;
		}

		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static void Save() {
			dirty = data != null;
			Flush();
		}

		internal static void Flush() {
			if (!dirty || data == null || loadedFrom == null) {
				dirty = false;
				return;
			}
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in data) {
				object v = pair.Value;
				string type = v is int ? "i" : (v is float ? "f" : "s");
				string text = v is float ? ((float)v).ToString("R", CultureInfo.InvariantCulture) : Escape(Convert.ToString(v, CultureInfo.InvariantCulture));
				sb.Append(Escape(pair.Key)).Append('\t').Append(type).Append('\t').Append(text).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(loadedFrom));
			Directory.CreateDirectory(dir);
			File.WriteAllText(loadedFrom, sb.ToString());
			dirty = false;
		}

		internal static void Forget() { data = null; }

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unescape(string s) {
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) {
					c = s[++i];
					c = c == 't' ? '\t' : (c == 'n' ? '\n' : (c == 'r' ? '\r' : c));
				}
				sb.Append(c);
			}
			return sb.ToString();
		}
	}

	public static class Debug {
		/// <summary>
		/// This is always false here. Unity gives true in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }

		public static void Log(object message) { Player.log(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Log("Warning: " + message); }
		public static void LogError(object message) { Log("Error: " + message); }
	}

	// A device with no GPU.
	public static class SystemInfo {
		public static bool supportsImageEffects { get { return false; } }
	}
}
