// Stand-in for the Unity engine (UnityEngine): PlayerPrefs, kept in memory and saved to <persistentDataPath>/playerprefs.txt.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		// One line per key: type letter, key, value (tab separated, escaped).
		static Dictionary<string, object> Prefs
		{
			get
			{
				if ( prefs != null ) return prefs;
				prefs = new Dictionary<string, object>();
				if ( !File.Exists(FilePath) ) return prefs;
				foreach ( string line in File.ReadAllLines(FilePath) )
				{
					string[] p = line.Split('\t');
					if ( p.Length != 3 ) continue;
					string v = Unescape(p[2]);
					prefs[Unescape(p[1])] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
						: p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
				}
				return prefs;
			}
		}

		internal static void Reset () { prefs = null; }

		public static bool HasKey ( string key ) { return Prefs.ContainsKey(key); }

		public static void DeleteKey ( string key ) { Prefs.Remove(key); }

		public static void DeleteAll () { Prefs.Clear(); }

		public static void Save ()
		{
			StringBuilder sb = new StringBuilder();
			foreach ( KeyValuePair<string, object> kv in Prefs )
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : System.Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, sb.ToString());
		}

		public static int GetInt ( string key, int defaultValue = 0 ) { return Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }

		public static float GetFloat ( string key, float defaultValue = 0f ) { return Prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }

		public static string GetString ( string key, string defaultValue = "" ) { return Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }

		public static void SetInt ( string key, int value ) { Prefs[key] = value; }

		public static void SetFloat ( string key, float value ) { Prefs[key] = value; }

		public static void SetString ( string key, string value ) { Prefs[key] = value ?? ""; }

		static string Escape ( string s ) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape ( string s )
		{
			StringBuilder sb = new StringBuilder();
			for ( int i = 0; i < s.Length; i++ )
			{
				char c = s[i];
				if ( c == '\\' && i + 1 < s.Length )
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
