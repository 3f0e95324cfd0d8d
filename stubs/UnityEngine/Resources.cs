// Stand-in for UnityEngine.Resources: a text resource is read from the Resources folders that ship
// beside the program, a data asset (a ScriptableObject of the game) from a "<path>.asset" file there: JSON
// that names the asset's class ("type") and holds its serialized fields; any other path is a prefab,
// handed out as a placeholder object.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		// Folders searched for text resources, in order.
		public static readonly List<string> Folders = new List<string> { Path.Combine(AppContext.BaseDirectory, "Resources") };

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type type)
		{
			if (typeof(ScriptableObject).IsAssignableFrom(type) || type == typeof(Object))
			{
				Object asset = LoadAsset(path);
				if (asset != null || type != typeof(Object))
					return asset;
			}
			if (type == typeof(Object) || type == typeof(TextAsset))
			{
				TextAsset text = LoadText(path);
				if (text != null || type == typeof(TextAsset))
					return text;
			}
			if (type != typeof(Object) && type != typeof(GameObject))
				return null;
			return Prefab(path);
		}

		// The prefab at that path (a placeholder, made once); the host gives it the children and scripts that its table
		// says the prefab holds.
		public static GameObject Prefab(string path)
		{
			if (!prefabs.TryGetValue(path, out GameObject prefab) || prefab == null)
			{
				prefab = Host.Placeholder(Path.GetFileName(path), null);
				prefab.inScene = false;
				prefabs[path] = prefab;
				if (Host.PrefabMade != null)
					Host.PrefabMade(path, prefab);
			}
			return prefab;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		static Object LoadAsset(string path)
		{
			foreach (string folder in Folders)
			{
				string file = Path.Combine(folder, path + ".asset");
				if (!File.Exists(file))
					continue;
				string json = File.ReadAllText(file);
				string typeName = JsonDocument.Parse(json).RootElement.GetProperty("type").GetString();
				foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type type = assembly.GetType(typeName);
					if (type != null)
					{
						Object asset = (Object)JsonSerializer.Deserialize(json, type, new JsonSerializerOptions { IncludeFields = true });
						asset.name = Path.GetFileName(path);
						return asset;
					}
				}
			}
			return null;
		}

		static TextAsset LoadText(string path)
		{
			foreach (string folder in Folders)
				foreach (string ext in new[] { ".txt", ".json", ".bytes", ".csv", ".xml" })
				{
					string file = Path.Combine(folder, path + ext);
					if (File.Exists(file))
						return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
				}
			return null;
		}

		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			return new List<Object>(Host.FindLoaded(type)).ToArray();
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation { done = true };
		}
	}
}
