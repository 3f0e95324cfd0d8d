using UnityEngine;

// 이름이나 경로로 오브젝트를 찾는다. 꺼져 있는 자식도 찾는다.
public static class CommonTransform
{
	// "루트/자식/…" 경로의 오브젝트 (루트는 씬에 켜져 있는 것), 없으면 null
	public static GameObject FindGameObject(string path)
	{
		int slash = path.IndexOf('/');
		GameObject root = GameObject.Find(slash < 0 ? path : path.Substring(0, slash));
		if (root == null || slash < 0)
		{
			return root;
		}
		Transform found = root.transform.Find(path.Substring(slash + 1));
		return found == null ? null : found.gameObject;
	}

	// owner 에서 부모로 올라가며, 그 아래에서 이름이 name 인 오브젝트를 찾는다 (가까운 쪽 먼저), 없으면 null
	public static GameObject FindStackGameObject(GameObject owner, string name)
	{
		for (Transform t = owner.transform; t != null; t = t.parent)
		{
			Transform found = FindInChildren(t, name);
			if (found != null)
			{
				return found.gameObject;
			}
		}
		return null;
	}

	private static Transform FindInChildren(Transform parent, string name)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			if (child.name == name)
			{
				return child;
			}
			Transform found = FindInChildren(child, name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
}
