// Stand-in for NGUI's NGUITools: helpers on UI objects.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
			go.SetActive(state);
	}

	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	// The component of that type on the object or the nearest of its parents.
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go == null ? null : go.transform; t != null; t = t.parent)
		{
			T found = t.GetComponent<T>();
			if (found != null)
				return found;
		}
		return null;
	}

	public static void DestroyChildren(Transform t)
	{
		foreach (Transform child in t)
			Object.Destroy(child.gameObject);
	}
}
