// Stand-in for Unity's PlayerPrefs: the values are kept in a file (PLAYERPREFS in the environment
// names it, else playerprefs.json in the working folder), so progress survives a restart.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.json";
		static Dictionary<string, JsonElement> values;

		static Dictionary<string, JsonElement> Values
		{
			get
			{
				if (values == null)
				{
					values = File.Exists(path)
						? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path))
						: new Dictionary<string, JsonElement>();
				}
				return values;
			}
		}

		public static string GetString(string key, string default_value = "")
		{
			return Values.TryGetValue(key, out var value) && value.ValueKind == JsonValueKind.String ? value.GetString() : default_value;
		}

		public static int GetInt(string key, int default_value = 0)
		{
			return Values.TryGetValue(key, out var value) && value.ValueKind == JsonValueKind.Number ? value.GetInt32() : default_value;
		}

		public static void SetString(string key, string value)
		{
			Set(key, value);
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}

		static void Set(string key, object value)
		{
			Values[key] = JsonSerializer.SerializeToElement(value);
			// Every set writes the file at once, unlike Unity, which writes on PlayerPrefs.Save or
			// on quit.
			Save();
		}

		static void Save()
		{
			File.WriteAllText(path, JsonSerializer.Serialize(Values));
		}
	}
}
