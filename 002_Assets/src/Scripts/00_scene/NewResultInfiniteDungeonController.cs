/*
 * Shows the infinite dungeon result each time the object is enabled: the total kill count, then
 * either the earned rewards or the next reward target. The kill data go to the quest manager,
 * whose reply reaches nextStep. Either result layer appears after step2Delay.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCore;

public class NewResultInfiniteDungeonController : MonoBehaviour {

	public GameObject Step1Layer;
	public GameObject RewardLayer;
	public GameObject NoRewardLayer;
	public GameObject NextRewardLayer;

	public UILabel killCntLabel;

	public UIGrid rewardGrid;
	public GameObject rewardPrefeb;

	public float step2Delay = 1.0f;

	public InfiniteRewardController nextRewardCtrl;
	public UILabel nextKillDescLabel;

	private A.KLB battleResult = null;

	void OnEnable()
	{
		battleEnd();
	}

	private void battleEnd()
	{
		A.EU battleMgr = MainDataManager.GetLeagueManager();
		int killCnt = battleMgr.KillCnt;
		int prevKillCnt = MainDataManager.GetLeagueManager().gcj();
		// Integer addition runs before the string concatenation, so 40 previous kills and 15 new
		// ones show "55", not "4015".
		killCntLabel.text = prevKillCnt + killCnt + "";

		int damage = battleMgr.myTotalDamage;
		Step1Layer.SetActive(true);

		MainDataManager.GetLeagueManager().ChangeSkillNo(null);	
		
		int stage = PlayerPrefsUtil.GetInt("BATTLE_STAGE");
		int theme = PlayerPrefsUtil.GetInt("BATTLE_THEME");
		MainDataManager.GetQuestManager().B(theme, stage, killCnt, damage, prevKillCnt, nextStep);

	}

	private void nextStep(A.KLB result)
	{
		battleResult = result;

		if(result.REWARD_KEYS.Count > 0) {
			Util.GameExtensions.InvokeDelayed(this, showRewardLayer, step2Delay);
			// The rewards are built at once, but their layer appears only after step2Delay.
			drawRewards();
		} else {
			setNoReward();
		}
	}

	void showRewardLayer()
	{
		RewardLayer.SetActive(true);
	}

	void showNoRewardLayer()
	{
		NoRewardLayer.SetActive(true);
	}

	void setNoReward()
	{
		Util.GameExtensions.InvokeDelayed(this, showNoRewardLayer, step2Delay);

		// The next target is 20 kills beyond RECEIVED_KILL, so 40 looks up 60. If there is no
		// entry for it, the next-reward layer is hidden.
		A.ONB idi = MainDataManager.GetStageManager().GetInfiniteDungeonInfo(battleResult.RECEIVED_KILL + 20);

		if(idi != null) {
			nextRewardCtrl.setReward(idi);
			string nextKill = (battleResult.RECEIVED_KILL + 20).ToString();
			// Replaces _COUNT_ in the translated label text with that kill number.
			nextKillDescLabel.text = Localizer.Translate(nextKillDescLabel.text).Replace("_COUNT_", nextKill);
		} else {
			NextRewardLayer.SetActive(false);
		}
	}

	void BTN_returnToStage()
	{
		WorldMap();
	}

	
	private void WorldMap()
	{
		MainDataManager.GetLeagueManager().I("BATTLE");
		MainDataManager.LoadLevel("LoadingScene");
	}

	void drawRewards()
	{
		List<int> list = battleResult.REWARD_KEYS;
		foreach(int idi_idx in list) {
			A.ONB idi = MainDataManager.GetStageManager().GetInfiniteDungeonInfo(idi_idx);

			GameObject go = (GameObject)GameObject.Instantiate(rewardPrefeb);
			go.transform.parent = rewardGrid.transform;
			go.transform.localPosition = new Vector3(0,0,0);
			go.transform.localScale = new Vector3(1, 1, 1);
			InfiniteRewardController ctrl = go.GetComponent<InfiniteRewardController>();
			ctrl.setReward(idi);
		}

		// Called once after all the rewards are added, so the grid lays them out together.
		rewardGrid.Reposition();
	}
}
