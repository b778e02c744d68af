// Stand-in for the Unity engine: not the engine itself, only the members the game's scripts call, so that
// they build and run. Time, screen, keys fed by the host, scene loading, quitting and saved preferences.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {

	public static class Time {

		public static float timeScale = 1;
		public static float deltaTime;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Screen {

		public static int width {
			get { return 1024; }
		}

		public static int height {
			get { return 768; }
		}
	}

	public enum KeyCode { None, Space, Escape, P, X, Z, UpArrow, DownArrow, RightArrow, LeftArrow }

	public static class Input {

		internal static HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) {
			return held.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key) {
			return down.Contains(key);
		}
	}

	public static class Application {

		public static void LoadLevel(string name) {
			Host.pendingScene = name;
		}

		public static void Quit() {
			if (!Host.quit)
				Host.Events.Add("quit");
			Host.quit = true;
		}
	}

	// Kept in a plain text file, one "key type value" a line: by default in the user's home folder, or at
	// the path in the environment variable PLAYERPREFS_PATH.
	public static class PlayerPrefs {

		static string FilePath {
			get {
				string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
				return string.IsNullOrEmpty(path) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".program-playerprefs") : path;
			}
		}

		static Dictionary<string, string> Read() {
			Dictionary<string, string> values = new Dictionary<string, string>();
			if (File.Exists(FilePath)) {
				foreach (string line in File.ReadAllLines(FilePath)) {
					string[] parts = line.Split(' ');
					if (parts.Length == 3)
						values[parts[0] + " " + parts[1]] = parts[2];
				}
			}
			return values;
		}

		static void Write(string key, string type, string value) {
			Dictionary<string, string> values = Read();
			values.Remove(key + " int");
			values.Remove(key + " float");
			values[key + " " + type] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in values)
				lines.Add(pair.Key + " " + pair.Value);
			File.WriteAllLines(FilePath, lines);
		}

		static string Get(string key, string type) {
			string value;
			return Read().TryGetValue(key + " " + type, out value) ? value : "0";
		}

		public static void SetInt(string key, int value) {
			Write(key, "int", value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value) {
			Write(key, "float", value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static int GetInt(string key) {
			return int.Parse(Get(key, "int"), CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key) {
			return float.Parse(Get(key, "float"), CultureInfo.InvariantCulture);
		}
	}
}
