// Unity's part as the host: loads the scenes of the table, hands the engine its scene requests, runs frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Player
{
	public sealed class ScenePlayer
	{
		readonly SceneTable table;
		readonly TextWriter output;
		readonly Queue<KeyValuePair<string, bool>> requests = new Queue<KeyValuePair<string, bool>>();

		public bool Quit { get; private set; }

		public string CurrentScene { get; private set; }

		public ScenePlayer(SceneTable table, TextWriter output)
		{
			this.table = table;
			this.output = output;
			Assembly.Load("Assembly-CSharp");
			Host.SceneRequested = (name, additive) => requests.Enqueue(new KeyValuePair<string, bool>(name, additive));
			Host.SceneAvailable = table.Has;
			Host.PrefabMade = MakePrefab;
		}

		// Loads the first scene and plays its first frames.
		public void Start(string scene)
		{
			Load(scene, false);
			Frames(2);
		}

		public void Stop()
		{
			Quit = true;
		}

		// Frames take real time too (10 ms each), so that the server's answers, which come on other threads, arrive
		// between them as they would between Unity's frames.
		public void Frames(int count)
		{
			for (int i = 0; i < count && !Quit; i++)
			{
				Host.Frame();
				LoadRequested();
				System.Threading.Thread.Sleep(10);
				// the server stand-in is on this machine: its answers come by the next frame, however loaded the machine is
				System.Threading.SpinWait.SpinUntil(() => A.YO.Waiting == 0, 10000);
			}
		}

		public void LoadRequested()
		{
			while (requests.Count > 0 && !Quit)
			{
				KeyValuePair<string, bool> request = requests.Dequeue();
				if (request.Key == null)
					Quit = true;
				else
					Load(request.Key, request.Value);
			}
		}

		void Load(string scene, bool additive)
		{
			if (!table.Has(scene))
			{
				output.WriteLine("scene " + scene + " is not in the player's table");
				return;
			}
			if (!additive)
			{
				Host.UnloadScene();
				CurrentScene = scene;
			}
			output.WriteLine("scene " + scene + (additive ? " (additive)" : ""));
			List<string> missing = new List<string>();
			// As Unity loads a scene: every object is there before the first Awake and OnEnable of its scripts.
			HashSet<GameObject> before = new HashSet<GameObject>(Host.Roots());
			List<GameObject> made = new List<GameObject>();
			foreach (SceneTable.Root root in table.RootsOf(scene))
			{
				if (root.OfPrefabs)
					continue;
				GameObject top = MakePath(root.Path).transform.root.gameObject;
				if (!before.Contains(top) && !made.Contains(top))
				{
					top.SetActive(false);
					made.Add(top);
				}
			}
			Declare(scene);
			foreach (SceneTable.Root root in table.RootsOf(scene))
			{
				if (root.OfPrefabs)
					continue;
				GameObject go = MakePath(root.Path);
				foreach (string spec in root.Components)
				{
					string name = spec.Split(' ', StringSplitOptions.RemoveEmptyEntries)[0];
					Type type = FindType(name);
					if (type == null)
						missing.Add(name);
					else
					{
						if (go.GetComponent(type) == null)
							go.AddComponent(type);
						SetLists(go.GetComponent(type), spec);
					}
				}
				if (root.Inactive)
					go.SetActive(false);
			}
			foreach (GameObject top in made)
				if (!table.RootsOf(scene).Exists(r => r.Inactive && r.Path == top.name))
					top.SetActive(true);
			if (missing.Count > 0)
				output.WriteLine("not compiled yet: " + string.Join(", ", missing));
		}

		// "<Component> -field field=path field*n": the references that this scene leaves unset, or wires to the object at
		// that path (any line of the scene may say it of a component of another line; "Type.field@object" for that object's
		// component alone), the arrays that it fills with n
		// objects ("(prefabs)" lines say it of the prefabs' components).
		void Declare(string scene)
		{
			foreach (SceneTable.Root root in table.RootsOf(scene))
				foreach (string spec in root.Components)
				{
					string[] words = ListValue.Replace(spec, "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
					foreach (string word in words)
						if (word.StartsWith("-"))
							Host.Unwired.Add(words[0] + "." + word.Substring(1));
						else if (word.Contains("="))
						{
							Host.Wired[words[0] + "." + word.Split('=')[0]] = word.Split('=')[1];
							Host.Wired[words[0] + "." + word.Split('=')[0] + "@" + root.Path.Split('/')[^1]] = word.Split('=')[1];
						}
						else if (word.Contains("*"))
							Host.Sized[words[0] + "." + word.Split('*')[0]] = int.Parse(word.Split('*')[1]);
				}
		}

		// "<Component> field=[a;b;c]": a list of texts that the scene (or the prefab) set on the component, e.g. a
		// UIPopupList's items; "field=[n]" a number or a switch of it (a UIGrid's maxPerLine); "text=[5]" on a text
		// property: the value that the prefab gave it (a label's text); "field=[STAGE]" a text field
		static readonly Regex ListValue = new Regex(@"\s*(\w+)=\[([^\]]*)\]");

		static void SetLists(Component c, string spec)
		{
			foreach (Match m in ListValue.Matches(spec))
			{
				FieldInfo f = c.GetType().GetField(m.Groups[1].Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (f != null && f.FieldType == typeof(List<string>))
					f.SetValue(c, new List<string>(m.Groups[2].Value.Split(';')));
				else if (f != null && f.FieldType.IsPrimitive)
					f.SetValue(c, Convert.ChangeType(m.Groups[2].Value, f.FieldType, System.Globalization.CultureInfo.InvariantCulture));
				else if (f != null && f.FieldType == typeof(string))
					f.SetValue(c, m.Groups[2].Value);
				PropertyInfo p = c.GetType().GetProperty(m.Groups[1].Value);
				if (f == null && p != null && p.PropertyType == typeof(string))
					p.SetValue(c, m.Groups[2].Value);
			}
			// "<Component> field=false", "field=20": a switch or a number that the scene set on the component (the league's
			// defence log list, the seconds that the league battle's label counts down from)
			foreach (Match m in PlainValue.Matches(spec))
			{
				FieldInfo f = c.GetType().GetField(m.Groups[1].Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (f != null && f.FieldType == typeof(bool))
					f.SetValue(c, m.Groups[2].Value == "true");
				else if (f != null && (f.FieldType == typeof(string) || f.FieldType == typeof(int)) && char.IsDigit(m.Groups[2].Value[0]))
					f.SetValue(c, f.FieldType == typeof(int) ? int.Parse(m.Groups[2].Value) : (object)m.Groups[2].Value);
			}
		}

		static readonly Regex PlainValue = new Regex(@"(?<=\s)(\w+)=(true|false|\d+)(?=\s|$)");

		// "Prefab <path> | <object path>: <Component>": the objects under a prefab's root that Resources.Load hands out
		// ("." is the prefab's root itself).
		void MakePrefab(string path, GameObject prefab)
		{
			if (!table.Has("Prefab " + path))
				return;
			foreach (SceneTable.Root root in table.RootsOf("Prefab " + path))
			{
				GameObject go = root.Path == "." ? prefab : root.Plain ? MakePlain(root.Path, prefab.transform) : MakePath(root.Path, prefab.transform);
				foreach (string spec in root.Components)
				{
					Type type = FindType(spec.Split(' ')[0]);
					if (type == null)
						continue;
					MatchCollection values = PrefabValue.Matches(spec);
					foreach (Match m in values)
						Host.Unwired.Add(type.Name + "." + m.Groups[1].Value);
					foreach (Match m in Unset.Matches(spec))
						Host.Unwired.Add(type.Name + "." + m.Groups[1].Value);
					Component c = go.GetComponent(type) ?? go.AddComponent(type);
					foreach (Match m in values)
						SetValue(c, m.Groups[1].Value, m.Groups[2].Value.Trim('"'), prefab.transform);
				}
				if (root.Inactive)
					go.SetActive(false);
			}
		}

		// "Prefab <path> | <object>: <Component> field=value -field": what the prefab set on its component (or left
		// unset): an object of the prefab by its path under the prefab's root ("." the root), an array of them ("a;b;c"),
		// a text ("text with spaces" in quotes), a number, true/false or an enum's name.
		static readonly Regex PrefabValue = new Regex(@"(\w+)=(""[^""]*""|\S+)");
		static readonly Regex Unset = new Regex(@"\s-(\w+)");

		static void SetValue(Component c, string name, string text, Transform prefab)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			FieldInfo f = c.GetType().GetField(name, flags);
			PropertyInfo p = f == null ? c.GetType().GetProperty(name, flags) : null;
			Type type = f != null ? f.FieldType : p?.PropertyType;
			if (type == null)
				return;
			object value;
			if (type.IsArray && type != typeof(string))
			{
				string[] each = text.Split(';');
				Array array = Array.CreateInstance(type.GetElementType(), each.Length);
				for (int i = 0; i < each.Length; i++)
					array.SetValue(ValueOf(type.GetElementType(), each[i], prefab), i);
				value = array;
			}
			else
				value = ValueOf(type, text, prefab);
			if (f != null)
				f.SetValue(c, value);
			else
				p.SetValue(c, value);
		}

		static object ValueOf(Type type, string text, Transform prefab)
		{
			if (type == typeof(string))
				return text;
			if (type.IsEnum)
				return Enum.Parse(type, text);
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = text == "." ? prefab.gameObject : MakePath(text, prefab);
				return type == typeof(GameObject) ? go : type == typeof(Transform) ? go.transform : (object)go.GetComponent(type);
			}
			return System.Convert.ChangeType(text, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		// "(plain)": an object of the prefab that is no placeholder (GetComponent adds nothing to it)
		static GameObject MakePlain(string path, Transform under)
		{
			int slash = path.LastIndexOf('/');
			Transform parent = slash < 0 ? under : MakePath(path.Substring(0, slash), under).transform;
			foreach (Transform child in parent)
				if (child.name == path.Substring(slash + 1))
					return child.gameObject;
			GameObject go = new GameObject(path.Substring(slash + 1));
			go.transform.parent = parent;
			return go;
		}

		static GameObject MakePath(string path, Transform under = null)
		{
			return Host.MakePath(path, under);
		}

		// A component type of the game (or of the stand-ins) by its name.
		public static Type FindType(string name)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type type = assembly.GetType(name);
				if (type != null && typeof(Component).IsAssignableFrom(type))
					return type;
			}
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type type in Types(assembly))
					if (type.Name == name && typeof(Component).IsAssignableFrom(type))
						return type;
			return null;
		}

		static Type[] Types(Assembly assembly)
		{
			try
			{
				return assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException e)
			{
				return Array.FindAll(e.Types, t => t != null);
			}
		}

		// Each object of the loaded scenes and open screens, with its path, inactive ones too.
		public static IEnumerable<GameObject> All()
		{
			foreach (GameObject root in Host.Roots())
				foreach (GameObject go in Walk(root))
					yield return go;
		}

		static IEnumerable<GameObject> Walk(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform)
				foreach (GameObject below in Walk(child.gameObject))
					yield return below;
		}

		public static string PathOf(GameObject go)
		{
			Transform parent = go.transform.parent;
			return parent == null ? go.name : PathOf(parent.gameObject) + "/" + go.name;
		}

		// The object at that path from a root, or else the first whose path ends with it (as GameObject.Find takes "a/b").
		public static GameObject Find(string path)
		{
			GameObject end = null;
			foreach (GameObject go in All())
			{
				string at = PathOf(go);
				if (at == path)
					return go;
				if (end == null && at.EndsWith("/" + path))
					end = go;
			}
			return end;
		}
	}
}
