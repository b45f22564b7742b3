// Stand-in for the Unity engine's PlayerPrefs (plain, see README): kept in a text file at
// Host.PrefsPath (one "type<TAB>key<TAB>value" line each), read at first use, written by Save and
// when the application quits.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Keeps every pref in one dictionary that the Values getter fills from the file on first use;
	/// reads and writes go to memory only, until Save writes the whole file again, with keys and
	/// values escaped so tabs and line breaks cannot split a line. Unity's own PlayerPrefs uses a
	/// store of each platform, such as the Windows registry, instead of a file.
	/// </summary>
	public sealed class PlayerPrefs
	{
		internal static string s_Path = "PlayerPrefs.txt";
		private static Dictionary<string, object> s_Values;

		private static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values == null)
				{
					Load();
				}
				return s_Values;
			}
		}

		public static int GetInt(string key, int defaultValue = 0)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object value;
			return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static void SetFloat(string key, float value)
		{
			Values[key] = value;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value ?? "";
		}

		public static bool HasKey(string key)
		{
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
		}

		public static void DeleteAll()
		{
			Values.Clear();
		}

		public static void Save()
		{
			if (s_Values == null)
			{
				return;
			}
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, object> pair in s_Values)
			{
				string type = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
				string value = pair.Value is float ? ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture) : System.Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				text.Append(type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			string folder = Path.GetDirectoryName(Path.GetFullPath(s_Path));
			Directory.CreateDirectory(folder);
			File.WriteAllText(s_Path, text.ToString());
		}

		private static void Load()
		{
			s_Values = new Dictionary<string, object>();
			if (!File.Exists(s_Path))
			{
				return;
			}
			foreach (string line in File.ReadAllLines(s_Path))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
				{
					continue;
				}
				string key = Unescape(parts[1]);
				string value = Unescape(parts[2]);
				if (parts[0] == "i")
				{
					s_Values[key] = int.Parse(value, CultureInfo.InvariantCulture);
				}
				else if (parts[0] == "f")
				{
					s_Values[key] = float.Parse(value, CultureInfo.InvariantCulture);
				}
				else
				{
					s_Values[key] = value;
				}
			}
		}

		// Host: a new file is read at next use; Reset empties memory (and the file if asked).
		internal static void SetPath(string path)
		{
			s_Path = path;
			s_Values = null;
		}

		internal static void Clear(bool deleteFile)
		{
			s_Values = new Dictionary<string, object>();
			if (deleteFile && File.Exists(s_Path))
			{
				File.Delete(s_Path);
			}
		}

		private static string Escape(string text)
		{
			return text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		private static string Unescape(string text)
		{
			StringBuilder result = new StringBuilder();
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c == '\\' && i + 1 < text.Length)
				{
					i++;
					c = text[i] == 't' ? '\t' : text[i] == 'n' ? '\n' : text[i] == 'r' ? '\r' : text[i];
				}
				result.Append(c);
			}
			return result.ToString();
		}
	}
}
