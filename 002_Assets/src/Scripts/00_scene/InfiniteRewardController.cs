using UnityEngine;
using A;

// 무한 던전의 처치 보상 한 칸 (결과 화면이 받은 보상마다 하나, 다음 보상): 처치 수와 보상 ("infinite_reward" 표의 한 줄)
public class InfiniteRewardController : MonoBehaviour
{
	public UILabel KillCountLabel;
	public UILabel RewardLabel;

	public void setReward(ONB reward)
	{
		KillCountLabel.text = reward.KILL_CNT.ToString();
		RewardLabel.text = GameCore.Localizer.Translate(reward.REWARD_MSG);
	}
}
