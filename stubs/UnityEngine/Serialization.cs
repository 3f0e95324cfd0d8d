// What Unity's serializer does to a component before Awake: its serialized fields (public, or
// [SerializeField]) hold empty strings, arrays and lists rather than null; on a placeholder (an object
// that a scene or prefab would have made), its unset fields of a GameObject or component type get the
// placeholder objects the scene would have wired, as children named after the field (the prefab's child of that
// name where it holds one, of a script type too where that child holds the script; the game's own
// scripts only: a widget's unset target means itself); a field of a script type of the game that the
// object's own children hold, or else its hierarchy, is wired to that script; a field that the host's scene wires elsewhere
// (Host.Wired, for all such components or for the one on the object named) gets the object at that path (the prefab
// of an "@<path>"), an array the objects at its paths ("a;b;c"), a text field that text; an array that it sizes
// (Host.Sized, "field*n") gets that many placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Serialization
	{
		const int Depth = 3;

		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
						yield return f;
		}

		internal static void Initialize(Component c, bool placeholder)
		{
			foreach (FieldInfo f in SerializedFields(c.GetType()))
			{
				if (f.GetValue(c) != null)
					continue;
				Type type = f.FieldType;
				// A nested serializable class is only constructed, so its own unset strings and
				// arrays stay null; Unity's serializer fills those too.
				if (placeholder && type.IsArray && Host.Wired.ContainsKey(WiredKey(c, f)))
					f.SetValue(c, WireArray(Host.Wired[WiredKey(c, f)], type.GetElementType()));
				else if (placeholder && type == typeof(string) && Host.Wired.ContainsKey(WiredKey(c, f)))
					f.SetValue(c, Host.Wired[WiredKey(c, f)]);
				else if (type == typeof(string))
					f.SetValue(c, "");
				else if (placeholder && type.IsArray && Host.Sized.ContainsKey(c.GetType().Name + "." + f.Name))
					f.SetValue(c, SizeArray(c, f.Name, type.GetElementType(), Host.Sized[c.GetType().Name + "." + f.Name]));
				else if (type.IsArray && type.GetArrayRank() == 1)
					f.SetValue(c, Array.CreateInstance(type.GetElementType(), 0));
				else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
					f.SetValue(c, Activator.CreateInstance(type));
				else if (type.IsClass && !type.IsAbstract && type.IsSerializable && !typeof(Object).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
					f.SetValue(c, Activator.CreateInstance(type));
				else if (placeholder && Host.Wired.ContainsKey(WiredKey(c, f)))
					f.SetValue(c, WireTo(Host.Wired[WiredKey(c, f)], type));
				else if (placeholder && f.DeclaringType.Assembly.GetName().Name == "Assembly-CSharp" && Nesting(c.transform) < Depth && !Host.Unwired.Contains(c.GetType().Name + "." + f.Name))
					f.SetValue(c, Wire(c, f.Name, type));
			}
		}

		// the objects that wiring made (a scene's own objects, however deep their path, are not counted)
		static readonly System.Runtime.CompilerServices.ConditionalWeakTable<GameObject, object> made = new System.Runtime.CompilerServices.ConditionalWeakTable<GameObject, object>();

		// "Type.field@object": what the scene wires for that object's component, before "Type.field" for them all
		static string WiredKey(Component c, FieldInfo f)
		{
			string key = c.GetType().Name + "." + f.Name;
			return Host.Wired.ContainsKey(key + "@" + c.gameObject.name) ? key + "@" + c.gameObject.name : key;
		}

		static int Nesting(Transform t)
		{
			int n = 0;
			for (; t != null && made.TryGetValue(t.gameObject, out _); t = t.parent)
				n++;
			return n;
		}

		static GameObject Made(GameObject go)
		{
			made.AddOrUpdate(go, null);
			return go;
		}

		// The object at a path of the loaded scenes (inactive ones too), made as a placeholder where it is missing.
		static object WireTo(string path, Type type)
		{
			// "@<path>": the prefab that Resources.Load hands out for that path
			if (path.StartsWith("@"))
			{
				GameObject prefab = Resources.Prefab(path.Substring(1));
				return type == typeof(GameObject) ? prefab : type == typeof(Transform) ? (object)prefab.transform : prefab.GetComponent(type);
			}
			Transform at = Host.MakePath(path, null).transform;
			if (type == typeof(GameObject))
				return at.gameObject;
			return type == typeof(Transform) ? at : (object)at.gameObject.GetComponent(type);
		}

		// An array that the scene fills, its elements at the paths "a;b;c" in order.
		static Array WireArray(string paths, Type element)
		{
			string[] each = paths.Split(';');
			Array array = Array.CreateInstance(element, each.Length);
			for (int i = 0; i < each.Length; i++)
				array.SetValue(WireTo(each[i], element), i);
			return array;
		}

		// An array that the prefab filled: count placeholders of the element type, named after the field and index.
		static Array SizeArray(Component owner, string name, Type type, int count)
		{
			Array array = Array.CreateInstance(type, count);
			for (int i = 0; i < count; i++)
			{
				GameObject go = Made(Host.Placeholder(name + i, owner.transform));
				array.SetValue(type == typeof(GameObject) ? go : type == typeof(Transform) ? go.transform : (object)go.GetComponent(type), i);
			}
			return array;
		}

		static object Wire(Component owner, string name, Type type)
		{
			if (type == typeof(GameObject))
				return Made(owner.transform.Find(name).gameObject);
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour))
				return null;
			// the child named after the field, where the prefab gave it that script (several fields of one script type)
			foreach (Transform child in owner.transform)
				if (child.name == name)
					foreach (Component named in child.gameObject.components)
						if (named.GetType() == type)
							return named;
			// (not a placeholder that wiring made for another field: each unset field has its own)
			if (type.Assembly.GetName().Name == "Assembly-CSharp")
				foreach (Transform scope in new[] { owner.transform, owner.transform.root })
					foreach (Component existing in scope.GetComponentsInChildren<Component>(true))
						if (existing.GetType() == type && existing != owner && !made.TryGetValue(existing.gameObject, out _))
							return existing;
			GameObject go = Made(Host.Placeholder(name, owner.transform));
			return type == typeof(Transform) ? go.transform : go.GetComponent(type);
		}
	}
}
