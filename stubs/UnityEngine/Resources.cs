// Stand-in for the Unity engine: Resources (text assets from the resources folder, prefabs from registered builders,
// blank placeholder art named after its path).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		internal static readonly Dictionary<(string, Type), Object> s_cache = new Dictionary<(string, Type), Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			if (string.IsNullOrEmpty(path)) return null;
			if (s_cache.TryGetValue((path, type), out Object o) && o != null) return o;
			o = Placeholder(path, type, false);
			if (o != null) s_cache[(path, type)] = o;
			return o;
		}
		/// <summary>
		/// This stub returns an operation that has already finished, whereas Unity unloads in the
		/// background and completes the operation later.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Finish(); return op; }
		public static void UnloadAsset(Object assetToUnload) { foreach (var k in s_cache.Where(p => p.Value == (object)assetToUnload).Select(p => p.Key).ToList()) s_cache.Remove(k); }

		static GameObject Prefab(string path)
		{
			if (!Engine.s_prefabBuilders.TryGetValue(path, out Func<GameObject> builder)) return null;
			if (s_cache.TryGetValue((path, typeof(GameObject)), out Object o) && o != null) return (GameObject)o;
			GameObject g = Engine.BuildPrefab(builder);
			s_cache[(path, typeof(GameObject))] = g;
			return g;
		}

		static string FindFile(string path)
		{
			string full = Path.Combine(Engine.ResourcesPath ?? "", path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			return Directory.GetFiles(dir, Path.GetFileName(full) + ".*").Where(f => !f.EndsWith(".meta")).OrderBy(f => f.Length).FirstOrDefault()
				?? (File.Exists(full) ? full : null);
		}
		static byte[] ReadFile(string path) { string f = FindFile(path); return f == null ? null : File.ReadAllBytes(f); }

		static Type s_skeletonDataAsset;
		// The asset type an untyped load gets, from the file extension or the Spine "_SkeletonData" naming.
		internal static Type TypeFromName(string n)
		{
			string ext = Path.GetExtension(n).ToLowerInvariant();
			if (Path.GetFileNameWithoutExtension(n).EndsWith("_SkeletonData"))
				return s_skeletonDataAsset ??= typeof(Object).Assembly.GetTypes().FirstOrDefault(t => t.Name == "SkeletonDataAsset");
			switch (ext)
			{
				case ".png": case ".jpg": case ".jpeg": case ".tga": case ".psd": return typeof(Texture2D);
				case ".mp3": case ".wav": case ".ogg": case ".aif": return typeof(AudioClip);
				case ".mat": return typeof(Material);
				case ".prefab": return typeof(GameObject);
				case ".txt": case ".json": case ".bytes": case ".csv": case ".xml": return typeof(TextAsset);
				default: return null;
			}
		}

		internal static Object Placeholder(string path, Type type, bool inBundle)
		{
			string leaf = path.Split('/').Last();
			if (Engine.s_assetBuilders.TryGetValue(path, out Func<Object> asset))
			{
				Object a = asset();
				if (a != null && type.IsInstanceOfType(a)) return a;
			}
			if (type == typeof(Object) || type == typeof(object))
			{
				GameObject p = Prefab(path);
				if (p != null) return p;
				string file = FindFile(path);
				Type t = TypeFromName(file ?? path);
				if (t == null || t == typeof(GameObject)) return file == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = leaf };
				type = t;
			}
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject p = Prefab(path) ?? (inBundle ? Prefab(leaf) ?? Engine.NewPrefab(leaf) : null);
				return type == typeof(GameObject) ? p : p?.GetComponent(type);
			}
			if (type == typeof(TextAsset))
			{
				byte[] bytes = ReadFile(path);
				return bytes == null ? null : new TextAsset(bytes) { name = leaf };
			}
			if (type == typeof(Texture)) type = typeof(Texture2D);
			// Any path gives a blank 2x2 texture here, even when no file exists, whereas Unity's
			// Resources.Load returns null when nothing is at the path.
			if (type == typeof(Texture2D)) return new Texture2D(2, 2) { name = leaf };
			if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
			var o = (Object)Activator.CreateInstance(type, true);
			o.name = leaf;
			if (o is Sprite s) s.texture.name = leaf;
			return o;
		}
	}
}
