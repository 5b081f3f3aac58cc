// Stand-in for the Unity engine (UnityEngine 4.x API): Resources.Load from Assets/Resources, TextAsset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		/// <summary>
		/// Unlike Unity, where bytes is a read-only property, here it is a settable field.
		/// </summary>
		public byte[] bytes = new byte[0];
		public string text => Encoding.UTF8.GetString(bytes);
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path) => Load(path, typeof(Object));

		// A .prefab gives a GameObject outside the scene, another file a TextAsset.
		public static Object Load(string path, Type type)
		{
			var full = Path.Combine(Application.dataPath, "Resources", path);
			var dir = Path.GetDirectoryName(full);
			string file = null;
			foreach (var f in Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(full) + ".*") : new string[0])
				if (Path.GetFileNameWithoutExtension(f) == Path.GetFileName(full) && !f.EndsWith(".meta") && (file == null || f.EndsWith(".prefab")))
					file = f;
			if (file == null)
				return null;
			if (!cache.TryGetValue(file, out var o) || !o)
			{
				// Unity reads its own serialized prefab data, but this stub builds the prefab from
				// a plain-text file instead.
				o = file.EndsWith(".prefab") ? LoadPrefab(file) : new TextAsset { bytes = File.ReadAllBytes(file) };
				o.name = Path.GetFileNameWithoutExtension(file);
				cache[file] = o;
			}
			return type.IsInstanceOfType(o) ? o : null;
		}

		// Lines: a path in the prefab ("Root", "Root/Label"), then component type names.
		static GameObject LoadPrefab(string file)
		{
			var made = new Dictionary<string, GameObject>();
			GameObject root = null;
			foreach (var line in File.ReadAllLines(file))
			{
				var parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length == 0)
					continue;
				var g = Node(parts[0], made);
				root = root ?? g;
				for (int i = 1; i < parts.Length; i++)
					if (Scene.FindType(parts[i]) is Type t)
						g.AddComponent(t);
					else
						Debug.LogWarning("Prefab " + file + ": unknown component " + parts[i]);
			}
			return root;
		}

		static GameObject Node(string path, Dictionary<string, GameObject> made)
		{
			if (made.TryGetValue(path, out var g))
				return g;
			int slash = path.LastIndexOf('/');
			g = new GameObject(path.Substring(slash + 1), false);
			if (slash > 0)
				g.transform.SetParent(Node(path.Substring(0, slash), made).transform, false);
			return made[path] = g;
		}
	}
}
