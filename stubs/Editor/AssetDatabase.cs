// Stand-in for the Unity editor's AssetDatabase over real files: an asset's path is a file path,
// a text asset is its file's text, and any other asset is written as JSON. Not the Unity editor.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace UnityEditor
{
	public static class AssetDatabase
	{
		private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		private static readonly Dictionary<Object, string> paths = new Dictionary<Object, string>();

		public static void CreateAsset(Object asset, string path)
		{
			string folder = Path.GetDirectoryName(path);
			if (folder.Length > 0) Directory.CreateDirectory(folder);
			File.WriteAllText(path, asset is TextAsset text ? text.text : JsonUtility.ToJson(asset, true));
			Register(asset, path);
		}

		public static string GetAssetPath(Object assetObject)
		{
			return paths.TryGetValue(assetObject, out string path) ? path : "";
		}

		public static T LoadAssetAtPath<T>(string assetPath) where T : Object
		{
			if (assets.TryGetValue(assetPath, out Object asset) && asset is T loaded) return loaded;
			if (typeof(T) != typeof(TextAsset) || !File.Exists(assetPath)) return null;
			TextAsset text = new TextAsset(File.ReadAllText(assetPath)) { name = Path.GetFileNameWithoutExtension(assetPath) };
			Register(text, assetPath);
			return text as T;
		}

		/// <summary>Reads a changed file again into the text asset loaded from it.</summary>
		public static void ImportAsset(string path)
		{
			if (assets.TryGetValue(path, out Object asset) && asset is TextAsset text) text.text = File.ReadAllText(path);
		}

		private static void Register(Object asset, string path)
		{
			assets[path] = asset;
			paths[asset] = path;
		}
	}
}
