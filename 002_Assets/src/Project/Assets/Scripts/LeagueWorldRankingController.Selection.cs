// LeagueWorldRankingController 의 나머지: 목록에서 고른 유저
public partial class LeagueWorldRankingController
{
	private A.ANB getSelectedUser()
	{
		return LeagueUserSelection.getCheckedUser(slotGrid);
	}
}
