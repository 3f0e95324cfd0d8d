// The scenes that the game loads, as the objects at their roots and the components on each, by type name.
// Unity's scene files are not here; this table stands for them.
using System;
using System.Collections.Generic;
using System.IO;

namespace Player
{
	public sealed class SceneTable
	{
		public sealed class Root
		{
			public string Path;
			public bool Inactive;

			// "<object path> (plain)": an object of a prefab that holds only the components its line names (a button that a
			// tutorial marks at run time: the code asks whether it holds its marks yet)
			public bool Plain;

			// "<scene> | (prefabs): <Component> -field": no object, only how the scene leaves the references of the
			// prefabs that the code loads (Resources.Load placeholders)
			public bool OfPrefabs
			{
				get { return Path == "(prefabs)"; }
			}
			public List<string> Components = new List<string>();
		}

		readonly Dictionary<string, List<Root>> scenes = new Dictionary<string, List<Root>>();

		// Lines: "<scene> | <object path>: <Component>, <Component>"; '#' starts a comment; "<object path> (inactive)" is an
		// object that the scene saved inactive (a popup that the code shows with SetActive).
		public static SceneTable Read(string file)
		{
			SceneTable table = new SceneTable();
			foreach (string raw in File.ReadAllLines(file))
			{
				string line = raw.Split('#')[0].Trim();
				if (line.Length == 0)
					continue;
				string[] sceneAndRest = line.Split('|');
				string[] pathAndComponents = sceneAndRest[1].Split(':');
				Root root = new Root { Path = pathAndComponents[0].Trim() };
				if (root.Path.EndsWith(" (inactive)"))
				{
					root.Path = root.Path.Substring(0, root.Path.Length - " (inactive)".Length).Trim();
					root.Inactive = true;
				}
				if (root.Path.EndsWith(" (plain)"))
				{
					root.Path = root.Path.Substring(0, root.Path.Length - " (plain)".Length).Trim();
					root.Plain = true;
				}
				if (pathAndComponents.Length > 1)
					foreach (string c in pathAndComponents[1].Split(','))
						if (c.Trim().Length > 0)
							root.Components.Add(c.Trim());
				string scene = sceneAndRest[0].Trim();
				if (!table.scenes.ContainsKey(scene))
					table.scenes[scene] = new List<Root>();
				table.scenes[scene].Add(root);
			}
			return table;
		}

		public bool Has(string scene)
		{
			return scenes.ContainsKey(scene);
		}

		public List<Root> RootsOf(string scene)
		{
			return scenes[scene];
		}
	}
}
