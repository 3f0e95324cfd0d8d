// Object.Instantiate: copies a hierarchy with its components' serialized field values; references into
// the original hierarchy point into the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Instantiate's copy is built in three passes: Copy makes the objects and components,
	/// CopyFields points references into the source at their copies, and Activate then runs Awake
	/// and OnEnable.
	/// </summary>
	internal static class Cloner
	{
		internal static Transform TransformOf(Object o)
		{
			return (o as GameObject)?.transform ?? (o as Component)?.transform;
		}

		internal static Object Clone(Object original, Transform parent)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			// Any other Object comes back as itself here, where Unity makes a copy of it.
			if (source == null)
				return original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Copy(source, map);
			copy.name = source.name + "(Clone)";
			copy.inScene = true;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, (Component)pair.Value, map);
			if (parent != null)
				copy.transform.parent = parent;
			Activate(copy);
			return map[original];
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.isPlaceholder = source.isPlaceholder;
			go.tag = source.tag;
			go.layer = source.layer;
			go.SetActive(source.activeSelf);
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				Component added = (Component)Activator.CreateInstance(c.GetType(), true);
				added.gameObject = go;
				go.components.Add(added);
				map[c] = added;
			}
			foreach (Transform child in source.transform)
			{
				Copy(child.gameObject, map).transform.SetParent(go.transform);
			}
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Serialization.SerializedFields(from.GetType()))
				f.SetValue(to, Remap(f.GetValue(from), map));
			if (from is Behaviour b)
				((Behaviour)to).enabledSilently = b.enabled;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list)
					copy.Add(Remap(item, map));
				return copy;
			}
			// A field holding a serializable class comes back as it is, so the clone shares that
			// instance with the original, where Unity gives the clone its own copy.
			return value;
		}

		static void Activate(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
				Host.Added(c);
			foreach (Transform child in go.transform)
				Activate(child.gameObject);
		}
	}
}
