// Stand-in for UnityEngine's PlayerPrefs (kept in one text file: PLAYERPREFS_FILE, or
// playerprefs.txt in the user's local data folder), Resources (blank placeholder assets named
// by their path; a text file under the output's Resources folder loads as a TextAsset), the
// asset types, and Social (records what the game reports and prints it when shown).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Unity's PlayerPrefs has no way to list or re-read its keys; the All and Reload members exist
	/// only in this stub.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static bool dirty;

		/// <summary>The file the prefs live in.</summary>
		public static string FilePath =>
			Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is string f && f.Length > 0 ? f :
			Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "endless-runner-host", "playerprefs.txt");

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null) Reload();
				return values;
			}
		}

		/// <summary>Forgets unsaved values and reads the file again.</summary>
		public static void Reload()
		{
			values = new Dictionary<string, object>();
			dirty = false;
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[0]), v = Unescape(parts[2]);
				values[key] = parts[1] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) :
					parts[1] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
			}
		}

		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
				}
				else b.Append(s[i]);
			}
			return b.ToString();
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteAll() { Values.Clear(); dirty = true; }
		public static void SetInt(string key, int value) { Values[key] = value; dirty = true; }
		public static void SetFloat(string key, float value) { Values[key] = value; dirty = true; }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; dirty = true; }
		public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;

		/// <summary>Every saved key with its value, sorted by key.</summary>
		public static IEnumerable<KeyValuePair<string, object>> All()
		{
			List<KeyValuePair<string, object>> list = new List<KeyValuePair<string, object>>(Values);
			list.Sort((a, b) => string.CompareOrdinal(a.Key, b.Key));
			return list;
		}

		public static void Save()
		{
			string dir = Path.GetDirectoryName(FilePath);
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			StringBuilder b = new StringBuilder();
			foreach (var kv in All())
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				b.Append(Escape(kv.Key)).Append('\t').Append(type).Append('\t').Append(Escape(v)).Append('\n');
			}
			File.WriteAllText(FilePath, b.ToString());
			dirty = false;
		}

		internal static void SaveIfDirty()
		{
			if (dirty) Save();
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; } = "";
	}
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Font : Object { }
	public class Material : Object
	{
		public Color color = Color.white;
		/// <summary>
		/// Both texture setters ignore their arguments in this stub, unlike Unity, where they
		/// change the material's texture offset and scale.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) { }
		public void SetTextureScale(string propertyName, Vector2 scale) { }
	}

	public static class Resources
	{
		// The asset database: the type of the assets kept under each folder (filled by the host).
		internal static readonly Dictionary<string, Type> folderTypes = new Dictionary<string, Type>();

		public static Object Load(string path)
		{
			foreach (var kv in folderTypes)
			{
				if (path.StartsWith(kv.Key, StringComparison.Ordinal)) return Load(path, kv.Value);
			}
			return Load(path, typeof(TextAsset));
		}
		public static Object Load(string path, Type type)
		{
			if (type == typeof(TextAsset) || type == typeof(Object))
			{
				string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
				string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
				if (files.Length > 0) return new TextAsset { name = path, text = File.ReadAllText(files[0]) };
				if (type == typeof(TextAsset)) return null;
			}
			// For any type other than TextAsset this gives a new blank asset named by the path
			// even when nothing is stored there, unlike Unity, which gives null for a missing
			// asset.
			Object asset = (Object)Activator.CreateInstance(type);
			asset.name = path;
			return asset;
		}
		/// <summary>
		/// Both unload calls do nothing in this stub, unlike Unity, which frees the given asset or
		/// the assets no longer referenced.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }
		public static void UnloadUnusedAssets() { }
	}

	public static class Social
	{
		/// <summary>What the game reported: achievement id to progress, leaderboard id to best score.</summary>
		internal static readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
		internal static readonly Dictionary<string, long> scores = new Dictionary<string, long>();

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			achievements[achievementID] = progress;
			callback?.Invoke(true);
		}
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (!scores.TryGetValue(board, out long best) || score > best) scores[board] = score;
			callback?.Invoke(true);
		}
		public static void ShowAchievementsUI()
		{
			EngineLoop.output("[social] achievements:" + (achievements.Count == 0 ? " none" : ""));
			foreach (var kv in achievements) EngineLoop.output($"[social]   {kv.Key} {kv.Value:0}%");
		}
		public static void ShowLeaderboardUI()
		{
			EngineLoop.output("[social] leaderboards:" + (scores.Count == 0 ? " none" : ""));
			foreach (var kv in scores) EngineLoop.output($"[social]   {kv.Key} {kv.Value}");
		}
	}
}
