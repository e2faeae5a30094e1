// Stand-in for the Unity engine (not rebuilt): PlayerPrefs kept in a file, as the device keeps them.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

	public static class PlayerPrefs {
		// Set by the host (tests use their own); null keeps them in memory only.
		public static string path;
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();

		internal static void Load() {
			values.Clear();
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path)) {
				int tab = line.IndexOf('\t');
				if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
			}
		}

		public static void Save() {
			if (path != null) File.WriteAllLines(path, values.Select(v => v.Key + "\t" + v.Value));
		}

		static string Get(string key) {
			string v;
			return values.TryGetValue(key, out v) ? v : null;
		}

		static void Set(string key, string value) {
			values[key] = value;
			// Writes the file on every change, where Unity writes only on Save or on quitting.
			Save();
		}

		public static int GetInt(string key, int defaultValue) {
			string v = Get(key);
			return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
		}
		public static float GetFloat(string key, float defaultValue) {
			string v = Get(key);
			return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
		}
		public static string GetString(string key, string defaultValue) { return Get(key) ?? defaultValue; }

		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value); }
	}
}
