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

		// 목록의 슬롯을 모두 켠다 (채운 뒤에 보이게)
		public static void enableGridSlot(UIGrid grid)
		{
			for (int i = 0; i < grid.transform.childCount; i++)
			{
				grid.transform.GetChild(i).gameObject.SetActive(true);
			}
		}
	}
}
