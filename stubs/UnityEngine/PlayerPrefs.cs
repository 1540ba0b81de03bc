// Stand-in for Unity's PlayerPrefs: kept in one JSON file, PlayerPrefs.json in Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		public const string FileName = "PlayerPrefs.json";

		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store = new Store();

		static string FilePath => Path.Combine(Application.persistentDataPath, FileName);

		internal static void Load()
		{
			store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();
		}

		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(store, new JsonSerializerOptions { WriteIndented = true }));
		}

		static void Remove(string key)
		{
			store.ints.Remove(key);
			store.floats.Remove(key);
			store.strings.Remove(key);
		}

		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => store.ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) { Remove(key); store.ints[key] = value; }
		public static float GetFloat(string key) => GetFloat(key, 0f);
		public static float GetFloat(string key, float defaultValue) => store.floats.TryGetValue(key, out float v) ? v : defaultValue;
		public static void SetFloat(string key, float value) { Remove(key); store.floats[key] = value; }
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => store.strings.TryGetValue(key, out string v) ? v : defaultValue;
		public static void SetString(string key, string value) { Remove(key); store.strings[key] = value; }
		public static void DeleteAll() => store = new Store();
	}
}
