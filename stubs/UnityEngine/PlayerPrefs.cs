// Part of the Unity engine stand-in: PlayerPrefs, kept in a text file (one "type<TAB>key<TAB>value" line a key).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string path;

		static PlayerPrefs()
		{
			string env = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
			FilePath = string.IsNullOrEmpty(env) ? "PlayerPrefs.prefs" : env;
		}

		// Setting it reloads the values from that file (none if the file is missing).
		public static string FilePath
		{
			get { return path; }
			set { path = value; Load(); }
		}

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static void DeleteKey(string key) { if (values.Remove(key)) Save(); }
		public static void DeleteAll() { values.Clear(); Save(); }

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}
		/// <summary>
		/// Each set or delete rewrites the whole file at once; Unity keeps changes in memory until
		/// Save is called or the application quits.
		/// </summary>
		static void Set(string key, object value) { values[key] = value; Save(); }

		public static void Save()
		{
			var sb = new StringBuilder();
			foreach (var kv in values)
			{
				object v = kv.Value;
				string type = v is int ? "int" : v is float ? "float" : "string";
				string text = v is float ? ((float)v).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(text)).Append('\n');
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllText(path, sb.ToString());
		}

		static void Load()
		{
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllText(path).Split('\n'))
			{
				string[] f = line.Split('\t');
				if (f.Length != 3) continue;
				string key = Unescape(f[1]), text = Unescape(f[2]);
				if (f[0] == "int") values[key] = int.Parse(text, CultureInfo.InvariantCulture);
				else if (f[0] == "float") values[key] = float.Parse(text, CultureInfo.InvariantCulture);
				else values[key] = text;
			}
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}
		static string Unescape(string s)
		{
			var sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
