// Stand-in for the Unity engine's Resources and ScriptableObject: text assets from the Resources folder beside the
// build, prefabs that the host registers, and a blank placeholder, named after the file, for art,
// sound and any other prefab.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		internal string content;
		public string text { get { return content; } }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return true; } }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly string[] AudioFolders = { "Sounds/", "Songs/" };
		static readonly string[] TextExtensions = { ".txt", ".csv", ".json", ".bytes", ".xml" };

		internal static void Clear() { loaded.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = path + "|" + systemTypeInstance.Name;
			Object asset;
			if (loaded.TryGetValue(key, out asset)) return asset;
			asset = Find(path, systemTypeInstance);
			if (asset != null) loaded[key] = asset;
			return asset;
		}

		static Object Find(string path, Type type)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			Func<GameObject> build;
			if (type.IsAssignableFrom(typeof(GameObject)) && Host.Prefabs.TryGetValue(path, out build))
				return Host.BuildAsset(build);
			if (type.IsAssignableFrom(typeof(TextAsset)))
			{
				string file = TextFile(path);
				if (file != null) return new TextAsset { objectName = name, content = File.ReadAllText(file) };
				if (type == typeof(TextAsset)) return null;
			}
			// A sprite, texture, sound or prefab that is neither registered nor found comes back
			// as a blank object named after the path's last part, unlike Unity, which returns null
			// for a missing asset.
			if (type == typeof(Sprite)) return new Sprite { objectName = name, texture = new Texture2D(1, 1) { objectName = name } };
			if (type == typeof(Texture2D)) return new Texture2D(1, 1) { objectName = name };
			if (type == typeof(AudioClip) || (type == typeof(Object) && AudioFolders.Any(path.StartsWith)))
				return new AudioClip { objectName = name };
			if (type.IsAssignableFrom(typeof(GameObject)))
				return Host.BuildAsset(() => new GameObject(name));
			return null;
		}

		static string TextFile(string path)
		{
			string dir = Path.GetDirectoryName(Path.Combine(Host.ResourcesPath, path));
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(path);
			return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name
				&& TextExtensions.Contains(Path.GetExtension(f).ToLowerInvariant()));
		}

		public static void UnloadAsset(Object assetToUnload) { }

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}
}

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			// Only the constructor runs, unlike Unity, which also calls Awake and OnEnable on the
			// new instance.
			return (T)System.Activator.CreateInstance(typeof(T), true);
		}
	}
}
