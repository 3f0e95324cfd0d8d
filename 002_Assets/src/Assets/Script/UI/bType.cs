using System;

// 서버가 쓰는 시각의 글 ("2026-01-01 00:00:00"): UnitInfo.STATUS_AT 같은 값
public static class bType
{
	public static string dateToTxt(DateTime time)
	{
		return time.ToString("yyyy-MM-dd HH:mm:ss");
	}
}
