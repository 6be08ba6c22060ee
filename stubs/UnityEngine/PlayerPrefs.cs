// Stand-in for UnityEngine.PlayerPrefs: int, float and string values kept in memory and, when the host names a
// FilePath, in that plain text file (one "int|float|string <TAB> key <TAB> value" line each; tab, newline and
// backslash escaped). Setting FilePath loads the file (or starts empty); Save and Engine.Quit write it.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> sValues = new Dictionary<string, object>();
		static string sFilePath;

		public static string FilePath
		{
			get => sFilePath;
			set
			{
				sFilePath = value;
				sValues.Clear();
				if(value == null || !File.Exists(value)) return;
				foreach(string tLine in File.ReadAllLines(value))
				{
					string[] p = tLine.Split('\t');
					if(p.Length != 3) continue;
					string tKey = Unescape(p[1]), tValue = Unescape(p[2]);
					if(p[0] == "int" && int.TryParse(tValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) sValues[tKey] = i;
					else if(p[0] == "float" && float.TryParse(tValue, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) sValues[tKey] = f;
					else if(p[0] == "string") sValues[tKey] = tValue;
				}
			}
		}

		public static void SetInt(string pKey, int pValue) => sValues[pKey] = pValue;
		public static void SetFloat(string pKey, float pValue) => sValues[pKey] = pValue;
		public static void SetString(string pKey, string pValue) => sValues[pKey] = pValue ?? "";
		public static int GetInt(string pKey) => GetInt(pKey, 0);
		public static int GetInt(string pKey, int pDefault) => sValues.TryGetValue(pKey, out object v) && v is int i ? i : pDefault;
		public static float GetFloat(string pKey) => GetFloat(pKey, 0f);
		public static float GetFloat(string pKey, float pDefault) => sValues.TryGetValue(pKey, out object v) && v is float f ? f : pDefault;
		public static string GetString(string pKey) => GetString(pKey, "");
		public static string GetString(string pKey, string pDefault) => sValues.TryGetValue(pKey, out object v) && v is string s ? s : pDefault;
		public static bool HasKey(string pKey) => sValues.ContainsKey(pKey);
		public static void DeleteKey(string pKey) => sValues.Remove(pKey);
		public static void DeleteAll() => sValues.Clear();

		// Host-only: every key with its value, sorted by key.
		public static IEnumerable<KeyValuePair<string, object>> All()
		{
			var tList = new List<KeyValuePair<string, object>>(sValues);
			tList.Sort((a, b) => string.CompareOrdinal(a.Key, b.Key));
			return tList;
		}

		public static void Save()
		{
			// With no FilePath the values live only in memory and are gone when the process ends,
			// while Unity's Save writes them to the platform's preference storage, where they
			// outlast the run.
			if(sFilePath == null) return;
			var tText = new StringBuilder();
			foreach(KeyValuePair<string, object> kv in sValues)
			{
				string tKind = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
				string tValue = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : System.Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				tText.Append(tKind).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(tValue)).Append('\n');
			}
			File.WriteAllText(sFilePath, tText.ToString());
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

		static string Unescape(string s)
		{
			var b = new StringBuilder();
			for(int i = 0; i < s.Length; i++)
			{
				if(s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
				char c = s[++i];
				b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return b.ToString();
		}
	}
}
