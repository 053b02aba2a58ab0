// Stand-in for UnityEngine.PlayerPrefs: kept in the file PlayerPrefs.txt under persistentDataPath, written at each change.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private static Dictionary<string, object> s_Values;
		private static string s_Path;

		private static Dictionary<string, object> Values
		{
			get
			{
				string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
				if (s_Values != null && s_Path == path) return s_Values;
				s_Path = path;
				s_Values = new Dictionary<string, object>();
				if (File.Exists(path))
				{
					foreach (string line in File.ReadAllLines(path))
					{
						string[] parts = line.Split(new char[] { '\t' }, 3);
						if (parts.Length < 3) continue;
						string value = Unescape(parts[2]);
						if (parts[0] == "i") s_Values[Unescape(parts[1])] = int.Parse(value, CultureInfo.InvariantCulture);
						else s_Values[Unescape(parts[1])] = value;
					}
				}
				return s_Values;
			}
		}

		private static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		private static string Unescape(string s) { return s.Replace("\\n", "\n").Replace("\\t", "\t").Replace("\\\\", "\\"); }

		private static void Set(string key, object value)
		{
			Values[key] = value;
			// Writes the file at every change, while Unity keeps changes in memory until Save is
			// called or the application quits.
			Save();
		}

		private static T Get<T>(string key, T defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in Values)
			{
				string type = kv.Value is int ? "i" : "s";
				lines.Add(type + "\t" + Escape(kv.Key) + "\t" + Escape(kv.Value.ToString()));
			}
			File.WriteAllLines(s_Path, lines);
		}

		internal static void Reload()
		{
			s_Values = null;
		}
	}
}
