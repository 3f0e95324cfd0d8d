// Stand-in for UnityEngine.Transform: the object tree with local and world placement.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentValue;

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; } = Vector3.one;

		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Transform parent
		{
			get { return parentValue; }
			set { SetParent(value); }
		}

		public void SetParent(Transform value)
		{
			if (parentValue == value)
				return;
			bool was = gameObject.activeInHierarchy;
			if (parentValue != null)
				parentValue.children.Remove(this);
			parentValue = value;
			if (value != null)
			{
				value.children.Add(this);
				gameObject.inScene = value.gameObject.inScene;
			}
			if (was != gameObject.activeInHierarchy && !gameObject.destroyed)
				Host.ActiveChanged(gameObject, !was);
		}

		public Transform root
		{
			get { return parentValue == null ? this : parentValue.root; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		// Its children, in order (the game's scripts call it C()).
		public Transform[] C()
		{
			return children.ToArray();
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		// A path of child names separated by '/', inactive children included. Under a placeholder (an object of
		// a scene or a prefab that is not written), a missing child is the placeholder the prefab would have held.
		public Transform Find(string path)
		{
			Transform at = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in at.children)
					if (child.name == part && !child.destroyed)
					{
						next = child;
						break;
					}
				if (next == null && at.gameObject.isPlaceholder)
					next = Host.Placeholder(part, at).transform;
				if (next == null)
					return null;
				at = next;
			}
			return at;
		}

		public Transform FindChild(string path)
		{
			return Find(path);
		}

		public Quaternion rotation
		{
			get { return parentValue == null ? localRotation : parentValue.rotation * localRotation; }
			set { localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return parentValue == null ? localPosition : parentValue.TransformPoint(localPosition); }
			set { localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			return position + rotation * Vector3.Scale(lossyScale, point);
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (point - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public void Translate(Vector3 translation)
		{
			localPosition += translation;
		}

		// Destroys its children (at the end of the frame, as Destroy does).
		public void Clear()
		{
			foreach (Transform child in C())
				Object.Destroy(child.gameObject);
		}
	}
}
