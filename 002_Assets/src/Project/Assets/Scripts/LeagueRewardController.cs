/*
 * Builds the league reward list when the object starts. Each reward from the user manager gets a
 * new slot instance. The first five go into the left grid and the rest into the right, and both
 * grids are then laid out and centred.
 */
using UnityEngine;
using System.Collections.Generic;

public class LeagueRewardController : MonoBehaviour
{
	public GameObject LeftSlotGrid;
	public GameObject RightSlotGrid;
	public GameObject rewardSlot;

	float cellHeight = 0;
	float cellWidth = 0;

	void Start()
	{
		initLeagueReward();
	}
	
	void initLeagueReward()
	{
		showList();
	}
	
	void showList()
	{

		List<A.LeagueRewardInfo> reward = MainDataManager.GetUserManager().LEAGUE_REWARD ();

		int i = 0;
		if(cellWidth==0)cellWidth = LeftSlotGrid.GetComponent<UIGrid>().cellWidth;
		if(cellHeight==0)cellHeight = LeftSlotGrid.GetComponent<UIGrid>().cellHeight;

		foreach (A.LeagueRewardInfo r in reward) {
			GameObject reward_slot = (GameObject)Instantiate(rewardSlot);
			if(i<5){
				reward_slot.transform.parent = LeftSlotGrid.transform;
			}else{
				reward_slot.transform.parent = RightSlotGrid.transform;
			}
			reward_slot.transform.localPosition = new Vector3(0, 0, -10);
			reward_slot.transform.localScale = new Vector3(1, 1, 1);
			
			reward_slot.name = "REWARD_"+i.ToString("000");
			i++;
			
			LeagueRewardSlotController reward_slot_cp = reward_slot.GetComponent<LeagueRewardSlotController>();
			reward_slot_cp.setLeagueReward(r);

			// i has already been incremented here, so the 5th, 10th and later multiples hide the
			// underline: for the fifth reward i goes from 4 to 5, and 5%5 is 0.
			if(i%5==0){
				reward_slot_cp.setUnderLine(false);
			}else{
				reward_slot_cp.setUnderLine(true);
			}
		}

		LeftSlotGrid.GetComponent<UIGrid>().Reposition();
		GameUtil.centerPivot(LeftSlotGrid.GetComponent<UIGrid>());
		
		RightSlotGrid.GetComponent<UIGrid>().Reposition();
		GameUtil.centerPivot(RightSlotGrid.GetComponent<UIGrid>());
	}
}
