// Stand-in for the SegTar analytics SDK's file helpers: lists and dictionaries kept as JSON files in the game's data
// folder; a missing or unreadable file reads as null.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SegTar
{
	public static class STEUtilities
	{
		static string PathOf(string fileName) { return Path.Combine(Application.persistentDataPath, "segtar", fileName); }

		static object Read(string fileName)
		{
			string path = PathOf(fileName);
			return File.Exists(path) ? MiniJSON.Json.Deserialize(File.ReadAllText(path)) : null;
		}

		static void Save(object value, string fileName)
		{
			string path = PathOf(fileName);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path, MiniJSON.Json.Serialize(value));
		}

		public static List<object> ReadObjectListFromFile(string fileName) { return Read(fileName) as List<object>; }
		public static Dictionary<string, object> ReadDictionaryFromFile(string fileName) { return Read(fileName) as Dictionary<string, object>; }
		public static void SaveListToFile(List<object> list, string fileName) { Save(list, fileName); }
		public static void SaveDictionaryToFile(Dictionary<string, object> dict, string fileName) { Save(dict, fileName); }
	}
}
