// The engine's own loop, which Unity runs and the stand-in's host (Player/) drives: the objects of the
// loaded scenes, the lifecycle calls, coroutines, Invoke, deferred Destroy and the scene requests.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Scheduled> scheduled = new List<Scheduled>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<KeyValuePair<Object, float>> timedDestroy = new List<KeyValuePair<Object, float>>();

		sealed class Scheduled
		{
			public MonoBehaviour target;
			public string method;
			public float at;
			public float repeat;
		}

		// Seconds of game time a frame.
		public const float FrameStep = 1f / 30f;

		// Called by Application.LoadLevel and its variants: scene name, additive.
		public static Action<string, bool> SceneRequested;

		// The references ("Type.field") that the host's scenes leave unset on their placeholders.
		public static readonly HashSet<string> Unwired = new HashSet<string>();

		// The references ("Type.field") that the host's scenes wire to an object elsewhere in the scene: its path.
		public static readonly Dictionary<string, string> Wired = new Dictionary<string, string>();

		// The arrays ("Type.field") that a prefab or scene fills with that many objects: a placeholder gets as many placeholders.
		public static readonly Dictionary<string, int> Sized = new Dictionary<string, int>();

		// Called by Resources.Load when it makes a prefab's placeholder (the prefab's path, its root): the host adds the
		// objects that the prefab holds.
		public static Action<string, GameObject> PrefabMade;

		// Whether the host has the named scene (Application.CanStreamedLevelBeLoaded).
		public static Func<string, bool> SceneAvailable;

		public static int FrameCount { get; private set; }

		internal static void Register(GameObject go)
		{
			objects.Add(go);
		}

		// The root objects of the loaded scenes, in the order they were made.
		public static GameObject[] Roots()
		{
			return objects.FindAll(o => !o.destroyed && o.inScene && o.transform.parent == null).ToArray();
		}

		// An object that the scene or a prefab would have held: GetComponent adds what it lacks.
		public static GameObject Placeholder(string name, Transform parent)
		{
			GameObject go = new GameObject(name);
			go.isPlaceholder = true;
			if (parent != null)
				go.transform.parent = parent;
			return go;
		}

		// The object at a path of names (from a root, or below "under"), inactive ones too; the missing ones are made as
		// placeholders, as the scene or the prefab would have held them. A path whose first name is no root's starts at
		// the first object of that name, anywhere (as GameObject.Find takes "a/b" by the path's end).
		public static GameObject MakePath(string path, Transform under)
		{
			Transform at = under;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				if (at != null)
					next = at.Find(part);
				else
				{
					foreach (GameObject root in Roots())
						if (root.name == part && next == null)
							next = root.transform;
					if (next == null)
						next = objects.Find(o => !o.destroyed && o.inScene && o.name == part)?.transform;
				}
				at = next != null ? next : Placeholder(part, at).transform;
			}
			return at.gameObject;
		}

		internal static GameObject Find(string name)
		{
			bool path = name.Contains("/");
			string trimmed = name.TrimStart('/');
			foreach (GameObject go in objects)
			{
				if (go.destroyed || !go.inScene || !go.activeInHierarchy)
					continue;
				if (!path && go.name == name)
					return go;
				// "a/b": the path's end below an active object of its first name, anywhere; "/a/b": from a root. As in Unity,
				// the names after the first are looked up as Transform.Find does: an inactive end is found too
				if (path && (go.transform.parent == null || !name.StartsWith("/")))
				{
					string[] parts = trimmed.Split(new[] { '/' }, 2);
					if (go.name != parts[0])
						continue;
					Transform t = parts.Length == 1 ? go.transform : Below(go.transform, parts[1]);
					if (t != null)
						return t.gameObject;
				}
			}
			return null;
		}

		// The object at a path below t, as it is: a look-up makes no placeholder (GameObject.Find finds, it does not make)
		static Transform Below(Transform t, string path)
		{
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t)
					if (child.name == part && !child.gameObject.destroyed && next == null)
						next = child;
				if (next == null)
					return null;
				t = next;
			}
			return t;
		}

		internal static IEnumerable<Object> FindAll(Type type, bool includeInactive)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.inScene || (!includeInactive && !go.activeInHierarchy))
					continue;
				if (type.IsInstanceOfType(go))
					yield return go;
				foreach (Component c in go.components.ToArray())
					if (type.IsInstanceOfType(c))
						yield return c;
			}
		}

		// Every live object of the type, in scenes or not (prefabs), active or not.
		internal static IEnumerable<Object> FindLoaded(Type type)
		{
			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed)
					continue;
				if (type.IsInstanceOfType(go))
					yield return go;
				foreach (Component c in go.components.ToArray())
					if (type.IsInstanceOfType(c))
						yield return c;
			}
		}

		internal static void Added(Component c)
		{
			if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy)
			{
				Awake(mb);
				if (mb.enabled && !mb.destroyed)
					Messages.Call(mb, "OnEnable", null);
			}
		}

		static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken)
				return;
			mb.awoken = true;
			Messages.Call(mb, "Awake", null);
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			foreach (Component c in go.components.ToArray())
			{
				// a script destroyed with its object gets nothing when the object leaves its (inactive) parent
				if (!(c is MonoBehaviour mb) || mb.destroyed)
					continue;
				if (nowActive)
				{
					Awake(mb);
					if (mb.enabled)
						Messages.Call(mb, "OnEnable", null);
				}
				else
				{
					if (mb.enabled && mb.awoken)
						Messages.Call(mb, "OnDisable", null);
					StopCoroutines(mb, null);
				}
			}
			foreach (Transform child in go.transform)
				if (child.gameObject.activeSelf)
					ActiveChanged(child.gameObject, nowActive);
		}

		internal static void EnabledChanged(Behaviour b, bool enabled)
		{
			if (b is MonoBehaviour mb)
				Messages.Call(mb, enabled ? "OnEnable" : "OnDisable", null);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine(owner, routine, methodName);
			coroutines.Add(c);
			c.Step();
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string methodName)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == (object)owner && (methodName == null || c.methodName == methodName))
					c.done = true;
		}

		internal static void Schedule(MonoBehaviour target, string method, float delay, float repeat)
		{
			scheduled.Add(new Scheduled { target = target, method = method, at = Time.time + delay, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			scheduled.RemoveAll(s => s.target == (object)target && (method == null || s.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour target, string method)
		{
			return scheduled.Exists(s => s.target == (object)target && s.method == method);
		}

		internal static void MarkDestroy(Object obj)
		{
			if (!ReferenceEquals(obj, null))
				toDestroy.Add(obj);
		}

		internal static void MarkDestroy(Object obj, float delay)
		{
			timedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed)
				return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform)
					DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				foreach (Component c in go.components.ToArray())
					DestroyComponent(c, active);
				go.destroyed = true;
				go.transform.parent = null;
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				DestroyComponent(c, c.gameObject.activeInHierarchy);
				c.gameObject.components.Remove(c);
			}
			else
				obj.destroyed = true;
		}

		static void DestroyComponent(Component c, bool active)
		{
			if (c is MonoBehaviour mb)
			{
				if (active && mb.enabled && mb.awoken)
					Messages.Call(mb, "OnDisable", null);
				if (mb.awoken)
					Messages.Call(mb, "OnDestroy", null);
				StopCoroutines(mb, null);
				CancelInvoke(mb, null);
			}
			c.destroyed = true;
		}

		// Unloads the scene: every object that is not kept across loads is destroyed.
		public static void UnloadScene()
		{
			foreach (GameObject go in Roots())
				if (!go.keepOnLoad)
					DestroyNow(go);
		}

		internal static void RequestScene(string name, bool additive, AsyncOperation op)
		{
			if (!additive)
				Time.levelLoadedAt = Time.time;
			if (SceneRequested == null)
				Debug.LogWarning("No host loads scene " + name);
			else
				SceneRequested(name, additive);
			if (op != null)
				op.done = true;
		}

		// One frame: Start, Update, coroutines, Invoke, LateUpdate, then the deferred Destroy.
		public static void Frame()
		{
			FrameCount++;
			Time.Advance(FrameStep);
			List<MonoBehaviour> live = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.inScene && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour mb && mb.enabled)
							live.Add(mb);
			// an object that an earlier Start or Update of this frame turned off gets neither (as in Unity)
			foreach (MonoBehaviour mb in live)
				if (!mb.started && !mb.destroyed && mb.gameObject.activeInHierarchy)
				{
					mb.started = true;
					Messages.Call(mb, "Start", null);
				}
			foreach (MonoBehaviour mb in live)
				if (!mb.destroyed && mb.enabled && mb.started && mb.gameObject.activeInHierarchy)
					Messages.Call(mb, "Update", null);
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && c.Ready())
				{
					if (c.owner.destroyed)
						c.done = true;
					else
						c.Step();
				}
			coroutines.RemoveAll(c => c.done);
			foreach (Scheduled s in scheduled.ToArray())
			{
				if (s.at > Time.time || !scheduled.Contains(s))
					continue;
				if (s.repeat < 0)
					scheduled.Remove(s);
				else
					s.at += Math.Max(s.repeat, FrameStep);
				if (!s.target.destroyed)
					Messages.Call(s.target, s.method, null);
			}
			foreach (MonoBehaviour mb in live)
				if (!mb.destroyed && mb.enabled)
					Messages.Call(mb, "LateUpdate", null);
			foreach (KeyValuePair<Object, float> t in timedDestroy.ToArray())
				if (t.Value <= Time.time)
				{
					timedDestroy.Remove(t);
					toDestroy.Add(t.Key);
				}
			Object[] doomed = toDestroy.ToArray();
			toDestroy.Clear();
			foreach (Object o in doomed)
				DestroyNow(o);
		}
	}
}
