// 기기에 적은 값 (TempData.setString 이 적은 고른 테마 "THEME" 따위) 을 읽는다: GameCore.PlayerPrefsUtil 의 것
public static class LocalSaveData
{
	public static int get_int(string key)
	{
		return GameCore.PlayerPrefsUtil.GetInt(key);
	}
}
