// The stand-in of the touch screen: open, call, click, type, show, frames, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// Turns one text line into a command that acts on the objects ScenePlayer has loaded, and
	/// writes results and errors to output.
	/// </summary>
	public sealed class Commands
	{
		readonly ScenePlayer player;
		readonly TextWriter output;

		// What `show` prints of a widget: its type name and the member that holds its state.
		static readonly Dictionary<string, string> shown = new Dictionary<string, string>
		{
			{ "UILabel", "text" }, { "UIInput", "text" }, { "UISprite", "spriteName" }, { "UISlider", "sliderValue" },
			{ "UICheckbox", "isChecked" }, { "UIPopupList", "selection" }
		};

		public Commands(ScenePlayer player, TextWriter output)
		{
			this.player = player;
			this.output = output;
		}

		public void Run(string line)
		{
			// Splits into at most two parts, the command word and the rest, so arguments keep
			// their inner spaces: "type Root/Input hello world" gives "type" and "Root/Input hello
			// world".
			string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines whose first word starts with '#' do nothing and play no frame.
			if (words.Length == 0 || words[0].StartsWith("#"))
				return;
			string rest = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "open": Open(rest); break;
				case "call": Call(rest); break;
				case "click": Click(rest); break;
				case "type": Type(rest); break;
				case "show": Show(rest); break;
				// frames plays its own count, and after quit Frames would play nothing, so both
				// return before the trailing frame.
				case "frames": Frames(rest); return;
				case "quit": player.Stop(); return;
				default: output.WriteLine("unknown command: " + words[0]); return;
			}
			// Each of the first five commands is followed by one frame, even when it only printed
			// an error; Frames also loads scenes requested during that frame.
			player.Frames(1);
		}

		void Open(string name)
		{
			// FindType tries a full type name first, then a simple name, and accepts only
			// Component types.
			Type type = ScenePlayer.FindType(name);
			if (type == null)
			{
				output.WriteLine("no component " + name);
				return;
			}
			// PrefabMade runs before AddComponent, so the objects listed under the prefab already
			// exist when the component is added.
			GameObject screen = Host.Placeholder(name, null);
			Host.PrefabMade?.Invoke(name, screen); // "Prefab <Component> | …" lines: the objects under the screen's prefab
			screen.AddComponent(type);
			output.WriteLine("opened " + name);
		}

		void Call(string text)
		{
			// an argument with spaces is given in double quotes: call AllUnitListController.OnOrderChange "레벨 높은 순"
			string[] words = System.Text.RegularExpressions.Regex.Matches(text, "\"([^\"]*)\"|\\S+").Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
			// The last '.' splits the name, so "A.B.Method" gives type "A.B" and method "Method";
			// an empty line or a word with no dot prints usage.
			int dot = words.Length == 0 ? -1 : words[0].LastIndexOf('.');
			if (dot < 0)
			{
				output.WriteLine("call <Component>.<method> [args]");
				return;
			}
			string typeName = words[0].Substring(0, dot), methodName = words[0].Substring(dot + 1);
			Component target = FindComponent(typeName);
			if (target == null)
			{
				output.WriteLine("no component " + typeName + " in the scene");
				return;
			}
			string[] args = words[1..];
			// Methods are tried in reflection order, and the first with this name, argument count
			// and convertible arguments is invoked; an int overload is passed over for another
			// when the text is not a number.
			foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				// Generic definitions are skipped because they cannot be invoked without type
				// arguments.
				if (m.Name != methodName || m.GetParameters().Length != args.Length || m.IsGenericMethodDefinition)
					continue;
				object[] values = Convert(m.GetParameters(), args);
				if (values == null)
					continue;
				try
				{
					object result = m.Invoke(m.IsStatic ? null : target, values);
					// A returned IEnumerator is started as a coroutine on the target, not printed;
					// other non-void results print after "= ".
					if (result is System.Collections.IEnumerator routine && target is MonoBehaviour mb)
						mb.StartCoroutine(routine);
					else if (m.ReturnType != typeof(void))
						output.WriteLine("= " + result);
				}
				catch (TargetInvocationException e)
				{
					// An exception thrown inside the method arrives wrapped, so the inner one is
					// printed.
					output.WriteLine("exception: " + e.InnerException);
				}
				// After one invocation, successful or not, no other overload is tried.
				return;
			}
			output.WriteLine("no method " + methodName + " with " + args.Length + " argument(s) on " + typeName);
		}

		/// <summary>
		/// Returns null at the first argument that fails to parse, so Call moves to the next
		/// overload; enums go through Enum.Parse, everything else through ChangeType with the
		/// invariant culture, so "1.5" reads as a float under any locale.
		/// </summary>
		static object[] Convert(ParameterInfo[] parameters, string[] args)
		{
			object[] values = new object[args.Length];
			for (int i = 0; i < args.Length; i++)
			{
				try
				{
					Type t = parameters[i].ParameterType;
					values[i] = t.IsEnum ? Enum.Parse(t, args[i]) : System.Convert.ChangeType(args[i], t, CultureInfo.InvariantCulture);
				}
				catch (Exception)
				{
					return null;
				}
			}
			return values;
		}

		// The first component of that type name, on an active object where there is one; "<object path>/<Component>":
		// the one on that object (a slot of a list, where the list holds several).
		static Component FindComponent(string typeName)
		{
			// slash > 0 means a leading slash is not taken as a path, so "/X" is matched as a
			// whole type name and finds nothing.
			int slash = typeName.LastIndexOf('/');
			if (slash > 0)
			{
				GameObject at = ScenePlayer.Find(typeName.Substring(0, slash));
				if (at != null)
					foreach (Component c in at.GetComponents<Component>())
						if (c.GetType().Name == typeName.Substring(slash + 1))
							return c;
				// An unresolved path, or an object without that component, gives null with no
				// fallback search over the scene.
				return null;
			}
			// Remembers the first inactive match, returned only if no active object has one.
			Component inactive = null;
			foreach (GameObject go in ScenePlayer.All())
				foreach (Component c in go.GetComponents<Component>())
					if (c.GetType().Name == typeName || c.GetType().FullName == typeName)
					{
						if (go.activeInHierarchy)
							return c;
						inactive = inactive ?? c;
					}
			return inactive;
		}

		/// <summary>
		/// Prints why and returns null both when the path is not found and when the object is
		/// inactive in the hierarchy.
		/// </summary>
		GameObject Touchable(string path)
		{
			GameObject go = ScenePlayer.Find(path);
			if (go == null)
				output.WriteLine("no object " + path);
			else if (!go.activeInHierarchy)
			{
				output.WriteLine(path + " is not active");
				return null;
			}
			return go;
		}

		void Click(string path)
		{
			GameObject go = Touchable(path);
			if (go != null)
				go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}

		void Type(string text)
		{
			// Only the first space separates path from text, so "type Root/Input" alone sets an
			// empty text.
			string[] words = text.Split(new[] { ' ' }, 2);
			GameObject go = Touchable(words[0]);
			if (go == null)
				return;
			foreach (Component c in go.GetComponents<Component>())
				if (c.GetType().Name == "UIInput")
				{
					string value = words.Length > 1 ? words[1] : "";
					// Sets text through a property when the UIInput has one, else through a field;
					// only the first UIInput on the object changes.
					PropertyInfo p = c.GetType().GetProperty("text");
					if (p != null)
						p.SetValue(c, value);
					else
						c.GetType().GetField("text").SetValue(c, value);
					return;
				}
			output.WriteLine(words[0] + " has no input");
		}

		void Show(string path)
		{
			// With no path, every root is printed with its whole tree.
			if (path.Length == 0)
			{
				foreach (GameObject root in Host.Roots())
					Print(root, 0);
				return;
			}
			GameObject go = ScenePlayer.Find(path);
			if (go == null)
				output.WriteLine("no object " + path);
			else
				Print(go, 0);
		}

		void Print(GameObject go, int depth)
		{
			List<string> parts = new List<string>();
			foreach (Component c in go.GetComponents<Component>())
			{
				// Every object has a Transform, so listing it would only add noise.
				if (c is Transform)
					continue;
				string type = c.GetType().Name;
				if (shown.TryGetValue(type, out string member))
					parts.Add(type + " " + member + "=" + Value(c, member));
				else
					parts.Add(type);
			}
			// One line per object, indented two spaces per depth level, e.g. "  Title (inactive)
			// [UILabel text="Hi"]".
			output.WriteLine(new string(' ', depth * 2) + go.name + (go.activeSelf ? "" : " (inactive)") + (parts.Count > 0 ? "  [" + string.Join("; ", parts) + "]" : ""));
			foreach (Transform child in go.transform)
				Print(child.gameObject, depth + 1);
		}

		static string Value(Component c, string member)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			// Reads a property first, then a field, public or not; if neither exists the value is
			// null and prints as an empty string, while a string value is quoted so an empty text
			// shows as "".
			object value = c.GetType().GetProperty(member, flags)?.GetValue(c) ?? c.GetType().GetField(member, flags)?.GetValue(c);
			return value is string s ? "\"" + s + "\"" : System.Convert.ToString(value, CultureInfo.InvariantCulture);
		}

		void Frames(string count)
		{
			// A count of 0 plays nothing; negative or non-numeric input prints usage.
			if (int.TryParse(count, out int n) && n >= 0)
				player.Frames(n);
			else
				output.WriteLine("frames <n>");
		}
	}
}
