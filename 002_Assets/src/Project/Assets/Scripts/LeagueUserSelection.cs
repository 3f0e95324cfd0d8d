using UnityEngine;

// 리그 랭킹 목록들 (LeagueRankingController, LeagueFrRankingController, LeagueWorldRankingController) 의 선택:
// 목록의 슬롯 (LeagueUserController) 중 체크된 것의 유저
public static class LeagueUserSelection
{
	public static A.ANB getCheckedUser(GameObject slotGrid)
	{
		foreach (LeagueUserController slot in slotGrid.GetComponentsInChildren<LeagueUserController>())
		{
			UICheckbox checkbox = slot.GetComponent<UICheckbox>();
			if (checkbox != null && checkbox.isChecked)
			{
				return slot.getUserInfo();
			}
		}
		return null;
	}
}
