/*
 * Shows a raid result. setRaidStageInfo passes the stage and the gem flag to B; when the callback
 * arrives, it fills experience, gold, the main reward and up to three bonus slots, then calls the
 * equip manager's B with the stage theme. Disabling the popup destroys its object.
 */
using System;
using UnityEngine;

public class RaidResultController : MonoBehaviour
{
	public UILabel AccountExpLabel;

	public UILabel GoldLabel;

	public RaidRewardController MainReward;

	public RaidRewardController Bonus1Reward;

	public RaidRewardController Bonus2Reward;

	public RaidRewardController Bonus3Reward;

	public void setRaidStageInfo(A.StageInfo stageInfo, bool use_gem)
	{
		MainDataManager.GetQuestManager().B(stageInfo.STAGE, use_gem, delegate(A.GLB rr)
		{
			this.setRaidResult(rr);
			// The theme call runs inside the callback, so it happens only after the result has
			// been drawn.
			MainDataManager.GetEquipCharManager().B(stageInfo.THEME);
		});
	}

	private void setRaidResult(A.GLB rr)
	{
		this.AccountExpLabel.text = rr.ACCOUNT_EXP.ToString();
		this.GoldLabel.text = rr.GOLD.ToString();
		this.MainReward.setReward(rr.STAGE_REWARD);
		this.MainReward.gameObject.SetActive(true);
		// One bonus slot is filled per list entry, so two entries fill slots 1 and 2 and hide slot
		// 3. A count above three matches no case and leaves all bonus slots as they were.
		switch (rr.RAID_BONUS_LIST.Count)
		{
		case 0:
			this.Bonus1Reward.gameObject.SetActive(false);
			this.Bonus2Reward.gameObject.SetActive(false);
			this.Bonus3Reward.gameObject.SetActive(false);
			break;
		case 1:
			this.Bonus1Reward.setReward(rr.RAID_BONUS_LIST[0]);
			this.Bonus1Reward.gameObject.SetActive(true);
			this.Bonus2Reward.gameObject.SetActive(false);
			this.Bonus3Reward.gameObject.SetActive(false);
			break;
		case 2:
			this.Bonus1Reward.setReward(rr.RAID_BONUS_LIST[0]);
			this.Bonus2Reward.setReward(rr.RAID_BONUS_LIST[1]);
			this.Bonus1Reward.gameObject.SetActive(true);
			this.Bonus2Reward.gameObject.SetActive(true);
			this.Bonus3Reward.gameObject.SetActive(false);
			break;
		case 3:
			this.Bonus1Reward.setReward(rr.RAID_BONUS_LIST[0]);
			this.Bonus2Reward.setReward(rr.RAID_BONUS_LIST[1]);
			this.Bonus3Reward.setReward(rr.RAID_BONUS_LIST[2]);
			this.Bonus1Reward.gameObject.SetActive(true);
			this.Bonus2Reward.gameObject.SetActive(true);
			this.Bonus3Reward.gameObject.SetActive(true);
			break;
		}
	}

	private void closeRaidPopup()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void OnDisable()
	{
		this.closeRaidPopup();
	}
}
