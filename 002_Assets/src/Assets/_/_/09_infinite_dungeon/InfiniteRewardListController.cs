using UnityEngine;
using A;

// 무한 던전의 처치 보상 목록 ("infinite_reward" 표): 처치 수 (KILL_CNT) 마다 한 줄, 최고 처치 수까지의 보상은 받은 것으로 표시한다.
public class InfiniteRewardListController : MonoBehaviour
{
	public UIGrid RewardGrid;
	public GameObject RewardPrefab;

	public void setRewardPassed(int maxKill)
	{
		ZH.NGUITools.DestroyChildren(RewardGrid);
		foreach (ONB reward in MainDataManager.GetStageManager().getInfiniteRewardList())
		{
			GameObject slot = (GameObject)Instantiate(RewardPrefab);
			slot.transform.parent = RewardGrid.transform;
			slot.transform.localScale = new Vector3(1f, 1f, 1f);
			slot.name = "Reward_" + reward.KILL_CNT.ToString("0000");
			slot.transform.Find("KillCountLabel").GetComponent<UILabel>().text = reward.KILL_CNT.ToString();
			slot.transform.Find("RewardLabel").GetComponent<UILabel>().text = GameCore.Localizer.Translate(reward.REWARD_MSG);
			slot.transform.Find("PassedLayer").gameObject.SetActive(reward.KILL_CNT <= maxKill);
		}
		RewardGrid.Reposition();
	}
}
