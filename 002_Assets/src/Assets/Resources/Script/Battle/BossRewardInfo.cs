// 보스 보상 표의 한 줄
public class BossRewardInfo
{
	public string TITLE = string.Empty;
	public string REWARD_TYPE = string.Empty;
	public int REWARD_VALUE;
	public int REWARD_CNT;
}
