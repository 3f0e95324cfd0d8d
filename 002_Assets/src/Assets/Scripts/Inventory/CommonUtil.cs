// 직업 아이콘과 이름 (UnitEquipInfoController 가 부르는 이름): A.KR 의 것
public static class CommonUtil
{
	public static void SetJobName(UISprite sprite, int jobType)
	{
		A.KR.B(sprite, jobType);
	}

	public static string GetJobName(int jobType, int slot)
	{
		return A.KR.B(jobType, slot);
	}
}
