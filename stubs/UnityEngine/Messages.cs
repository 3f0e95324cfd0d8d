// How the engine calls a script's methods by name (lifecycle calls, SendMessage, Invoke): an exception
// thrown by the script is logged and the frame goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		static readonly Dictionary<string, MethodInfo> found = new Dictionary<string, MethodInfo>();

		internal static MethodInfo Find(Type type, string name, bool withArgument)
		{
			string key = type.FullName + ":" + name + ":" + withArgument;
			if (!found.TryGetValue(key, out MethodInfo m))
				found[key] = m = Search(type, name, withArgument);
			return m;
		}

		static MethodInfo Search(Type type, string name, bool withArgument)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				MethodInfo fallback = null;
				foreach (MethodInfo m in t.GetMethods(Flags | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition)
						continue;
					int count = m.GetParameters().Length;
					if (count == (withArgument ? 1 : 0))
						return m;
					if (count <= 1)
						fallback = m;
				}
				if (fallback != null)
					return fallback;
			}
			return null;
		}

		// Calls the method; false when the target has none of that name.
		internal static bool Call(Component target, string name, object value)
		{
			MethodInfo m = Find(target.GetType(), name, value != null);
			if (m == null)
				return false;
			object result = Run(target, m, value);
			if (result is IEnumerator routine && target is MonoBehaviour mb)
				Host.StartCoroutine(mb, routine, name);
			return true;
		}

		internal static object Invoke(Component target, string name, object value)
		{
			MethodInfo m = Find(target.GetType(), name, value != null);
			if (m == null)
			{
				Debug.LogError("No method " + name + " on " + target.GetType().Name);
				return null;
			}
			return Run(target, m, value);
		}

		static object Run(Component target, MethodInfo m, object value)
		{
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			try
			{
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
			catch (ArgumentException e)
			{
				Debug.LogException(e);
				return null;
			}
		}
	}
}
