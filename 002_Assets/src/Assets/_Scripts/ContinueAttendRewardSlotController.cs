using UnityEngine;

// 연속 출석 보상 한 칸 (DAY_01 ~ DAY_07): 그 날의 보상들 (RW_1 ~ RW_6, REWARD_DESC) 과 출석 상태.
// 상태 (UserAttendance.RW_n_STATUS): "NO_CHECK" 아직, "ATT_FAIL" 놓친 날 (OPEN_GEM_COST 로 열 수 있다),
// "ATT_DONE" 출석해 보상을 받을 수 있다, "RW_DONE" 받았다.
public class ContinueAttendRewardSlotController : MonoBehaviour
{
	public UILabel DayLabel;

	public UILabel DescLabel;

	public UILabel OpenCostLabel;

	public QuestRewardController[] RewardControllers;

	public GameObject FailLayer;

	public GameObject ReceivableLayer;

	public GameObject ReceivedLayer;

	public void setReward(A.RMB reward)
	{
		if (this.DayLabel != null)
		{
			this.DayLabel.text = reward.GOAL.ToString();
		}
		if (this.DescLabel != null)
		{
			this.DescLabel.text = reward.REWARD_DESC;
		}
		if (this.OpenCostLabel != null)
		{
			this.OpenCostLabel.text = string.Format("{0:#,0}", reward.OPEN_GEM_COST);
		}
		this.setRewardAt(0, reward.RW_1_TYPE, reward.RW_1_VALUE, reward.RW_1_CNT);
		this.setRewardAt(1, reward.RW_2_TYPE, reward.RW_2_VALUE, reward.RW_2_CNT);
		this.setRewardAt(2, reward.RW_3_TYPE, reward.RW_3_VALUE, reward.RW_3_CNT);
		this.setRewardAt(3, reward.RW_4_TYPE, reward.RW_4_VALUE, reward.RW_4_CNT);
		this.setRewardAt(4, reward.RW_5_TYPE, reward.RW_5_VALUE, reward.RW_5_CNT);
		this.setRewardAt(5, reward.RW_6_TYPE, reward.RW_6_VALUE, reward.RW_6_CNT);
	}

	public void setStatus(string status)
	{
		if (this.FailLayer != null)
		{
			this.FailLayer.SetActive(status == "ATT_FAIL");
		}
		if (this.ReceivableLayer != null)
		{
			this.ReceivableLayer.SetActive(status == "ATT_DONE");
		}
		if (this.ReceivedLayer != null)
		{
			this.ReceivedLayer.SetActive(status == "RW_DONE");
		}
	}

	private void setRewardAt(int i, string type, int value, int cnt)
	{
		if (this.RewardControllers == null || i >= this.RewardControllers.Length || this.RewardControllers[i] == null)
		{
			return;
		}
		this.RewardControllers[i].setReward(type, value, cnt);
	}
}
