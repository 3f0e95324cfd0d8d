using System.Collections.Generic;
using UnityEngine;

public static class GeneralUtil
{
	// 자식 Transform 목록 (지금 있는 그대로의 사본)
	public static List<Transform> getChildList(Transform parent)
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < parent.childCount; i++)
		{
			list.Add(parent.GetChild(i));
		}
		return list;
	}
}
