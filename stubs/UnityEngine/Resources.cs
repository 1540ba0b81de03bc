// Stand-in for Unity's Resources: Load reads <assets>/Resources/<path>.json (see JsonAssets); no file gives a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		internal static void ClearCache() => cache.Clear();

		public static Object Load(string path) => Load(path, typeof(Object));
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		public static Object Load(string path, Type type)
		{
			string blank = path + "|" + type.Name;
			if (cache.TryGetValue(blank, out Object made)) return made;
			if (!cache.TryGetValue(path, out Object asset))
			{
				string file = Path.Combine(Engine.AssetsRoot, "Resources", path + ".json");
				asset = File.Exists(file) ? JsonAssets.Read(file, path) : null;
				if (asset != null) cache[path] = asset;
			}
			// A missing file gives a blank object of the asked type here, cached per path and
			// type; Unity's Load returns null.
			if (asset == null) return cache[blank] = Placeholder(path, type);
			if (type.IsInstanceOfType(asset)) return asset;
			if (asset is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
			return null;
		}

		// A blank object of the asked type named after the path's last part.
		static Object Placeholder(string path, Type type)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				bool was = Engine.MakingTemplate;
				Engine.MakingTemplate = true;
				try
				{
					GameObject g = new GameObject(name);
					if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(Transform)) return g.AddComponent(type);
					return typeof(Component).IsAssignableFrom(type) ? (Object)g.GetComponent(type) : g;
				}
				finally { Engine.MakingTemplate = was; }
			}
			if (type.IsAbstract) return null;
			Object o = (Object)SerializedFields.NewInstance(type);
			o.name = name;
			SerializedFields.FillNulls(o);
			return o;
		}

		public static void UnloadAsset(Object asset) { }
	}
}
