using System;
using System.Collections.Generic;

// 친구 로비에 보여 줄 친구의 방어 팀. 서버에서 받은 것을 (친구마다 하나) 가지고 있는다.
public class FriendTeamDataMng
{
	private long cachedFuid;
	private List<List<UnitInfo>> teamCacheList;

	// 지금 찾아간 친구의 받아 둔 팀들 (첫 번째가 방어 팀), 아직 받지 않았으면 null
	public List<List<UnitInfo>> GetTeamCacheList()
	{
		if (cachedFuid != MainDataManager.GetFriendUserDataMng().Fuid)
		{
			return null;
		}
		return teamCacheList;
	}

	// 친구 (fuid) 의 방어 팀을 서버에 묻고, 받아 두고 callback 에 준다
	public void FriendDefensiveTeam(long fuid, Action<List<UnitInfo>> callback)
	{
		MainDataManager.GetLeagueManager().requestGetDefenceTeam(fuid, delegate(List<UnitInfo> team)
		{
			cachedFuid = fuid;
			teamCacheList = new List<List<UnitInfo>>();
			teamCacheList.Add(team);
			callback(team);
		});
	}
}
