// Stand-in for the Unity engine's PlayerPrefs and Debug (not Unity): preferences live in a plain
// key=value file and the log in Player.log, both in the working directory, as a built player keeps them.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		// Loaded on first use; the start prints them.
		public static Dictionary<string, string> entries
		{
			get
			{
				if (prefs == null)
					prefs = File.Exists(path) ? File.ReadAllLines(path).Where(l => l.Contains('='))
						.ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1)) : new Dictionary<string, string>();
				return prefs;
			}
		}

		public static int GetInt(string key) { return entries.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : 0; }
		public static void SetInt(string key, int value) { entries[key] = value.ToString(); }
		public static void SetString(string key, string value) { entries[key] = value; }
		public static void DeleteAll() { entries.Clear(); }
		public static void Save() { File.WriteAllLines(path, entries.Select(e => e.Key + "=" + e.Value)); }
	}

	public static class Debug
	{
		static bool started;

		// Appends to Player.log, begun anew by each run.
		public static void Log(object message)
		{
			if (!started)
				File.WriteAllText("Player.log", "");
			started = true;
			File.AppendAllText("Player.log", message + "\n");
		}
	}
}
