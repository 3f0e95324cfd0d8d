// MainDataManager.UserInstance (UserData) 가 알리는 것의 다른 이름: 사용자 정보가 바뀜 (A.MEB), 공격 팀이 바뀜 (A.TBB)
public static class UDTYPE
{
	public const A.MEB.WBB USER_DATA = A.MEB.WBB.E;
	public const A.TBB.HZ TEAM_POWER = A.TBB.HZ.J;
}
