// LeagueFrRankingController 의 나머지: 목록에서 고른 친구
public partial class LeagueFrRankingController
{
	private A.ANB getSelectedUser()
	{
		return LeagueUserSelection.getCheckedUser(slotGrid);
	}
}
