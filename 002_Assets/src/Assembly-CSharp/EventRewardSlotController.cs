using UnityEngine;

// 누적 이벤트 (이용권 사용, 플레이 시간) 의 보상 한 칸: 목표 (GOAL) 와 보상들 (RW_1 ~ RW_6), 그 보상의 상태.
// 상태 (UserEventInfo.RW_n_STATUS): "ATT_DONE" 목표를 이뤄 받을 수 있다, "RW_DONE" 받았다, 그 밖은 아직.
public class EventRewardSlotController : MonoBehaviour
{
	public UILabel GoalLabel;

	public QuestRewardController[] RewardControllers;

	public GameObject ReceivableLayer;

	public GameObject ReceivedLayer;

	// 이 칸이 있는 이벤트 (PLAY_TIME, TICKET_USE: 프리팹이 정한다), 목표, 몇 번째 보상인가
	public string eventType = string.Empty;

	private int goal;

	private int idx;

	public void setReward(A.ZMB reward)
	{
		this.goal = reward.GOAL;
		if (this.GoalLabel != null)
		{
			this.GoalLabel.text = string.Format("{0:#,0}", reward.GOAL);
		}
		this.setRewardAt(0, reward.RW_1_TYPE, reward.RW_1_VALUE, reward.RW_1_CNT);
		this.setRewardAt(1, reward.RW_2_TYPE, reward.RW_2_VALUE, reward.RW_2_CNT);
		this.setRewardAt(2, reward.RW_3_TYPE, reward.RW_3_VALUE, reward.RW_3_CNT);
		this.setRewardAt(3, reward.RW_4_TYPE, reward.RW_4_VALUE, reward.RW_4_CNT);
		this.setRewardAt(4, reward.RW_5_TYPE, reward.RW_5_VALUE, reward.RW_5_CNT);
		this.setRewardAt(5, reward.RW_6_TYPE, reward.RW_6_VALUE, reward.RW_6_CNT);
	}

	// status: 이 칸 (idx 번째 보상) 의 상태
	public void setTicketUseStatus(string status, int idx)
	{
		this.idx = idx;
		if (this.ReceivableLayer != null)
		{
			this.ReceivableLayer.SetActive(status == "ATT_DONE");
		}
		if (this.ReceivedLayer != null)
		{
			this.ReceivedLayer.SetActive(status == "RW_DONE");
		}
	}

	// 받기 (ReceivableLayer 의 버튼): 이 칸의 보상을 받고 (user_resource/get_user_event_reward), 답의 상태를 이벤트 화면
	// (setUserTicketUseEvent) 이 다시 그린다
	public void getReward()
	{
		MainDataManager.GetEquipCharManager().C(this.goal, this.idx, this.eventType, delegate(A.UserEventInfo uae)
		{
			this.SendMessageUpwards("setUserTicketUseEvent", uae);
		});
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
