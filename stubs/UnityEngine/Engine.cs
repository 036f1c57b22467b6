// Stand-in for the Unity engine's static services the scripts call: Time, Input, PlayerPrefs
// (kept in memory and written to the file the host names), Debug, Application, Screen, and the
// yield instructions a coroutine waits on. OpenURL and Quit only print what they were asked.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
	}

	public enum KeyCode { A, J, K, L, T }

	public static class Input {
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static bool GetKeyDown (KeyCode key) { return down.Contains(key); }
	}

	public static class Debug {
		public static void Log (object message) { Host.Log.WriteLine(message); }

		public static void LogError (object message) {
			Host.Errors.Add(Convert.ToString(message));
			Host.Log.WriteLine("Error: " + message);
		}

		/// <summary>
		/// Draws nothing here, while Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine (Vector3 start, Vector3 end) {}
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1;
	}

	public static class Screen {
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 800;
		public static int sleepTimeout;
	}

	public static class Application {
		public static int targetFrameRate = -1;

		public static string streamingAssetsPath {
			get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); }
		}

		/// <summary>
		/// The scene loads at the end of the frame.
		/// </summary>
		public static void LoadLevel (int index) { Host.pendingScene = index; }

		/// <summary>
		/// Progress stays 0 until the scene loads at the end of Host.Step, and then it becomes 1.
		/// Unity raises progress gradually while the scene loads.
		/// </summary>
		public static AsyncOperation LoadLevelAsync (int index) {
			Host.pendingScene = index;
			Host.pendingLoad = new AsyncOperation();
			return Host.pendingLoad;
		}

		public static void OpenURL (string url) { Host.Out.WriteLine("OpenURL: " + url); }

		public static void Quit () { Host.Out.WriteLine("Quit"); }
	}

	public static class PlayerPrefs {
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		internal static string file;

		public static bool HasKey (string key) { return values.ContainsKey(key); }

		public static int GetInt (string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat (string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0f; }
		public static string GetString (string key) { return values.TryGetValue(key, out object v) && v is string s ? s : string.Empty; }

		public static void SetInt (string key, int value) { Set(key, value); }
		public static void SetFloat (string key, float value) { Set(key, value); }
		public static void SetString (string key, string value) { Set(key, value); }

		/// <summary>
		/// When a file is named, every Set rewrites the whole file. Unity writes PlayerPrefs to
		/// disk only on PlayerPrefs.Save or when the application quits.
		/// </summary>
		static void Set (string key, object value) {
			values[key] = value;
			if (file == null) {
				return;
			}
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values) {
				lines.Add(pair.Value.GetType().Name + "\t" + pair.Key + "\t" + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(file, lines);
		}

		internal static void Load (string path) {
			values.Clear();
			file = path;
			if (path == null || !File.Exists(path)) {
				return;
			}
			foreach (string line in File.ReadAllLines(path)) {
				string[] parts = line.Split('\t');
				if (parts.Length < 3) {
					continue;
				}
				values[parts[1]] = parts[0] == "Int32" ? int.Parse(parts[2], CultureInfo.InvariantCulture)
					: parts[0] == "Single" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : (object)parts[2];
			}
		}
	}

	public class YieldInstruction {}

	/// <summary>
	/// Waits in scaled time: at timeScale 0 it never ends.
	/// </summary>
	public class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame : YieldInstruction {}

	public class AsyncOperation : YieldInstruction {
		public float progress;

		public bool isDone { get { return progress >= 1f; } }
	}

	/// <summary>
	/// Reads a local file at once; a coroutine that yields it resumes on the next frame.
	/// </summary>
	public class WWW {
		public string text { get; private set; }
		public string error { get; private set; }

		public WWW (string url) {
			try {
				text = File.ReadAllText(url);
			} catch (Exception e) {
				text = string.Empty;
				error = e.Message;
			}
		}
	}
}
