// 게임의 값 이름들: 영웅의 직업 (UnitInfo.JOB_TYPE), 10 은 성장 재료로 쓰는 영웅
public static class Constant
{
	public enum JobType
	{
		FABLED = 10,
	}
}
