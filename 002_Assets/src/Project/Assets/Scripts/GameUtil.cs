using System;
using System.Globalization;
using UnityEngine;
using Util;

// 화면들이 쓰는 작은 도구: 서버 시각 읽기, 늦게 부르기, 목록 비우기. 일은 GameExtensions 가 한다
public static class GameUtil
{
	// 서버가 준 시각 ("yyyyMMddHHmmss" 또는 날짜 글) 을 UTC 시각으로 읽는다 (부르는 쪽이 ToLocalTime 한다)
	public static DateTime ConvertDateTime(string text)
	{
		DateTime result;
		if (!DateTime.TryParseExact(text, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
		{
			result = DateTime.Parse(text, CultureInfo.InvariantCulture);
		}
		return DateTime.SpecifyKind(result, DateTimeKind.Utc);
	}

	// time 초 뒤에 action 을 부른다
	public static void TimerCall(MonoBehaviour mb, Action action, float time)
	{
		GameExtensions.InvokeDelayed(mb, action, time);
	}

	// 자식 오브젝트를 모두 삭제한다.
	public static void destroyChildren(GameObject go)
	{
		GameExtensions.DestroyChildren(go);
	}

	public static class GameUtilLogic
	{
		// 목록의 슬롯을 모두 지운다
		public static void removeGridSlot(GameObject grid)
		{
			GameExtensions.DestroyChildren(grid);
		}

		// time 초 뒤에 action 을 부른다
		public static void Invoke(MonoBehaviour mb, Action action, float time)
		{
			GameExtensions.InvokeDelayed(mb, action, time);
		}

		public static DateTime ConvertDateTime(string text)
		{
			return GameUtil.ConvertDateTime(text);
		}

		public static DateTime ConvertDateTime(long time)
		{
			return GameUtil.ConvertDateTime(time);
		}

		// 목록의 슬롯을 모두 켠다 (채운 뒤에 보이게)
		public static void enableGridSlot(UIGrid grid)
		{
			for (int i = 0; i < grid.transform.childCount; i++)
			{
				grid.transform.GetChild(i).gameObject.SetActive(true);
			}
		}
	}

	// 서버가 준 시각 (PHP 시각: 1970 년부터의 초, UTC) 을 읽는다 (부르는 쪽이 ToLocalTime 한다)
	public static DateTime ConvertDateTime(long time)
	{
		return time.ToDateTime();
	}

	// 그리드의 칸들 (켜져 있는 자식들) 이 그리드 가운데를 중심으로 오도록 옮긴다. Reposition 뒤에 부른다
	public static void centerPivot(UIGrid grid)
	{
		bool any = false;
		Vector2 min = new Vector2(0f, 0f);
		Vector2 max = new Vector2(0f, 0f);
		foreach (Transform child in grid.transform)
		{
			if (!child.gameObject.activeSelf)
			{
				continue;
			}
			Vector3 at = child.localPosition;
			if (!any)
			{
				min = new Vector2(at.x, at.y);
				max = min;
				any = true;
			}
			min = new Vector2(Mathf.Min(min.x, at.x), Mathf.Min(min.y, at.y));
			max = new Vector2(Mathf.Max(max.x, at.x), Mathf.Max(max.y, at.y));
		}
		if (!any)
		{
			return;
		}
		Vector2 center = new Vector2((min.x + max.x) * 0.5f, (min.y + max.y) * 0.5f);
		foreach (Transform child in grid.transform)
		{
			if (child.gameObject.activeSelf)
			{
				Vector3 at = child.localPosition;
				child.localPosition = new Vector3(at.x - center.x, at.y - center.y, at.z);
			}
		}
	}
}
