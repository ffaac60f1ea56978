// Stand-in for Unity's engine: Resources, loading views (.prefab, plain text: "path Comp1 Comp2" a line), texts and clips from <program>/Resources/.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (typeof(T) == typeof(GameObject)) return File.Exists(file + ".prefab") ? View(file + ".prefab") as T : null;
			if (typeof(T) == typeof(TextAsset)) return File.Exists(file + ".txt") ? new TextAsset { text = File.ReadAllText(file + ".txt") } as T : null;
			string dir = Path.GetDirectoryName(file);
			if (!File.Exists(file)) file = Directory.Exists(dir) ? Array.Find(Directory.GetFiles(dir), f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(file)) : null;
			// Any type other than GameObject and TextAsset is found as a file and returned as an
			// AudioClip, so types such as Texture2D come out null, unlike Unity.
			return file == null ? null : new AudioClip { name = Path.GetFileNameWithoutExtension(file) } as T;
		}

		// The root is the first segment of the paths; missing parents are made bare.
		private static GameObject View(string file)
		{
			GameObject root = null;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				if (word.Length == 0) continue;
				string[] path = word[0].Split('/');
				if (root == null) root = new GameObject(path[0], false);
				GameObject go = root;
				for (int i = 1; i < path.Length; i++)
				{
					Transform t = go.transform.mChildList.Find(c => c.gameObject.name == path[i]);
					if (t == null)
					{
						t = new GameObject(path[i], false).transform;
						t.mParent = go.transform;
						go.transform.mChildList.Add(t);
					}
					go = t.gameObject;
				}
				for (int i = 1; i < word.Length; i++) go.Add(FindType(word[i]));
			}
			return root;
		}

		private static Type FindType(string name)
		{
			foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			throw new TypeLoadException("No component type " + name);
		}
	}
}
