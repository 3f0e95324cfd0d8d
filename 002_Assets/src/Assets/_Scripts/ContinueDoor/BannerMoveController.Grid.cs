/*
 * Orders banner children by byd and moves end banners so the shown spot at -en_pt stays filled:
 * reposition drops one there if none is within 1 unit, and resetGrid moves one 400 beyond the
 * other end.
 */
using System.Collections.Generic;
using UnityEngine;

// BannerMoveController 의 배너 순환: 배너는 400 간격으로 놓이고, 넘길 곳에 배너가 없으면 반대쪽 끝의 배너를 옮겨 온다.
public partial class BannerMoveController
{
	List<Transform> sortedBanners()
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform child in gameObject.transform)
		{
			list.Add(child);
		}
		list.Sort(byd);
		return list;
	}

	void reposition(int dir)
	{
		List<Transform> list = sortedBanners();
		if (list.Count < 2)
			return;

		float target = -en_pt;
		foreach (Transform banner in list)
		{
			if (Mathf.Abs(banner.localPosition.x - target) < 1f)
				return;
		}

		// A dir above 0 takes the list's first banner, otherwise its last.
		Transform moved = (dir > 0) ? list[0] : list[list.Count - 1];
		moved.localPosition = new Vector3(target, moved.localPosition.y, moved.localPosition.z);
	}

	void resetGrid()
	{
		List<Transform> list = sortedBanners();
		if (list.Count < 3)
			return;

		float shown = -en_pt;
		Transform first = list[0];
		Transform last = list[list.Count - 1];
		if (last.localPosition.x - shown < 1f)
		{
			// E.g. shown spot 0 and last banner at 0: the first banner goes to 400.
			first.localPosition = new Vector3(last.localPosition.x + 400, first.localPosition.y, first.localPosition.z);
		}
		else if (shown - first.localPosition.x < 1f)
		{
			last.localPosition = new Vector3(first.localPosition.x - 400, last.localPosition.y, last.localPosition.z);
		}
	}
}
