// Stands in for the Unity engine's PlayerPrefs: values kept as key=value lines in a file; a key never set reads 0.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class PlayerPrefs {
		public static string path = "PlayerPrefs.txt";

		static Dictionary<string, string> Load() => File.Exists(path)
			? File.ReadLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		/// <summary>
		/// Each set rewrites the file at once, unlike Unity, which writes preferences to disk on
		/// Save or quit.
		/// </summary>
		static void Set(string key, string value) {
			var values = Load();
			values[key] = value;
			File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}

		static string Get(string key) => Load().GetValueOrDefault(key, "0");

		public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
		public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
		public static int GetInt(string key) => int.Parse(Get(key), CultureInfo.InvariantCulture);
		public static float GetFloat(string key) => float.Parse(Get(key), CultureInfo.InvariantCulture);
	}
}
