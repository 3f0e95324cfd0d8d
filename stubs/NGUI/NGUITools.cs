// Stand-in for NGUI's NGUITools: helpers on UI objects.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null)
			go.SetActive(state);
	}

	public static void DestroyChildren(Transform t)
	{
		foreach (Transform child in t)
			Object.Destroy(child.gameObject);
	}

	public static void DestroyChildren(UIGrid grid)
	{
		DestroyChildren(grid.transform);
	}

	// Centres a laid-out table on itself: its active children are moved together so that the box around their
	// positions is centred on the table.
	public static void Grid_OnCenter(UITable table)
	{
		bool any = false;
		Vector3 lo = Vector3.zero, hi = Vector3.zero;
		foreach (Transform child in table.transform)
		{
			if (!child.gameObject.activeSelf)
				continue;
			Vector3 p = child.localPosition;
			if (!any)
			{
				lo = p;
				hi = p;
				any = true;
				continue;
			}
			lo = new Vector3(Mathf.Min(lo.x, p.x), Mathf.Min(lo.y, p.y), lo.z);
			hi = new Vector3(Mathf.Max(hi.x, p.x), Mathf.Max(hi.y, p.y), hi.z);
		}
		if (!any)
			return;
		Vector3 shift = new Vector3(-(lo.x + hi.x) * 0.5f, -(lo.y + hi.y) * 0.5f, 0f);
		foreach (Transform child in table.transform)
			if (child.gameObject.activeSelf)
				child.localPosition = child.localPosition + shift;
	}

	// Whether the object is active in the scene (itself and its parents).
	public static bool GetActive(GameObject go)
	{
		return go != null && go.activeInHierarchy;
	}

	// The nearest component of type T on the object or its parents (none is added to a placeholder).
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
		{
			T[] found = t.gameObject.GetComponents<T>();
			if (found.Length > 0)
				return found[0];
		}
		return null;
	}
}
