// Stand-in for UnityEngine.Component: a part of a GameObject.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		GameObject owner;

		public GameObject gameObject
		{
			get { return owner; }
			internal set { owner = value; }
		}

		public Transform transform
		{
			get { return owner.transform; }
		}

		public override string name
		{
			get { return owner.name; }
			set { owner.name = value; }
		}

		public AudioSource audio
		{
			get { return owner.GetComponent<AudioSource>(); }
		}

		public Renderer renderer
		{
			get { return owner.GetComponent<Renderer>(); }
		}

		public Camera camera
		{
			get { return owner.GetComponent<Camera>(); }
		}

		public Animation animation
		{
			get { return owner.GetComponent<Animation>(); }
		}

		public T GetComponent<T>()
		{
			return owner.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return owner.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return owner.GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return owner.GetComponentsInChildren<T>(includeInactive);
		}

		public T[] GetComponents<T>()
		{
			return owner.GetComponents<T>();
		}

		public void SendMessage(string methodName)
		{
			owner.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			owner.SendMessage(methodName, value);
		}

		// Unity's SendMessageUpwards: the object's scripts, then each parent's, up to the root
		public void SendMessageUpwards(string methodName, object value)
		{
			// Each object gets the message with DontRequireReceiver, so a message that no script
			// handles passes silently here, whereas Unity's default (RequireReceiver) logs an
			// error when nothing receives it.
			for (Transform t = transform; t != null; t = t.parent)
				t.gameObject.SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
		}
	}
}
