/*
 * Reveals rewards one at a time. setSummon10List stores the list and calls startSet, which fills
 * and shows RaidRewardList[idx], advances idx and schedules itself again with a 0.3 delay
 * argument. Once idx passes the last reward, startSet shows the close button instead.
 */
using UnityEngine;

public class Summon10ResultScreenController : MonoBehaviour {


	public RaidRewardController[] RaidRewardList;
	
	public GameObject CloseBtnLayer;
	
	int idx;
	
	A.RankRewardResult[] summon_list;
	
	void OnEnable()
	{
		CloseBtnLayer.SetActive(false);
		
		foreach(RaidRewardController reward in RaidRewardList)
		{
			reward.gameObject.SetActive(false);
		}
	}
	
	public void setSummon10List(A.RankRewardResult[] summon_list)
	{
		this.summon_list = summon_list;
		
		startSet();
	}
	
	void startSet()
	{
		if(summon_list.Length <= idx)
		{
			CloseBtnLayer.SetActive(true);
			
			return;
		}
		
		A.RankRewardResult reward = summon_list[idx];
		
		RaidRewardList[idx].setReward(reward);
		
		RaidRewardList[idx].gameObject.SetActive(true);
		
		idx++;
		
		
		
		Util.GameExtensions.InvokeDelayed(this, startSet, 0.3f);
	}
	
	
	void close()
	{
		
		Destroy(gameObject);
	}
	
}
