/*
 * Shows a reward in one of three sub-layers chosen by type. The reward is copied into an A.NLB and
 * sent by message to the matching layer's setReward.
 */
using UnityEngine;

public class PopupRewardController : MonoBehaviour
{
	public GameObject HeroLayer;

	public GameObject ItemLayer;

	public GameObject EssenceLayer;

	private A.NLB common_reward;

	public void setRewardInfo(A.RewardInfo reward)
	{
		// Every layer is hidden first, so a type that matches none of the three leaves all of them
		// hidden.
		this.HeroLayer.SetActive(false);
		this.ItemLayer.SetActive(false);
		this.EssenceLayer.SetActive(false);
		this.common_reward = new A.NLB();
		this.common_reward.REWARD_TYPE = reward.REWARD_TYPE;
		this.common_reward.REWARD_VALUE = reward.REWARD_VALUE;
		// Only HERO rewards take their rank from the count field; every other type gets rank 1.
		this.common_reward.REWARD_RANK = ((!(reward.REWARD_TYPE == "HERO")) ? 1 : reward.REWARD_CNT);
		this.common_reward.JOB_IDX = reward.JOB_IDX;
		this.setRewardInfo();
	}

	private void setRewardInfo()
	{
		if (this.common_reward.REWARD_TYPE == "HERO")
		{
			this.HeroLayer.SetActive(true);
			this.HeroLayer.SendMessage("setReward", this.common_reward);
		}
		if (this.common_reward.REWARD_TYPE == "ITEM" || this.common_reward.REWARD_TYPE == "ACCESSORY")
		{
			this.ItemLayer.SetActive(true);
			this.ItemLayer.SendMessage("setReward", this.common_reward);
		}
		if (this.common_reward.REWARD_TYPE == "ESSENCE")
		{
			this.EssenceLayer.SetActive(true);
			this.EssenceLayer.SendMessage("setReward", this.common_reward);
		}
	}
}
