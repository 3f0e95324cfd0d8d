/*
 * Drives a dungeon boss victory result screen along two tracks. When the screen is enabled, it
 * first gives the current quest a chance to spawn an end-of-battle tutorial prefab. Only if none
 * is spawned does it show the On list, hide the Off list and request the boss result; the reply
 * fills the party bonus, reward title and badge labels. Separately, Start paints the account level
 * and experience at once, then registers a callback that replays the experience bar with
 * animation. Two seconds later it refreshes the labels, plays the level-up effect if the level
 * moved, and a second after that turns the Off list back on.
 */
using UnityEngine;
using System;
using Util;

public class ResultDungeonBossVictory2Controller : MonoBehaviour {

	public UISprite PartyBonusIcon;
	public UILabel PartyBonusLabel;
	public UILabel BossRewardLabel;
	public UILabel BossBadgeLabel;
	
	public GameObject[] OnGameObjectList;
	public GameObject[] OffGameObjectList;

	public GameObject ExpLayer;

	public UILabel AccountLevelLabel;
	public UISlider AccountLevelSlider;
	public UILabel AccountLevelExpLabel;
	/// <summary>
	/// Set by setExpPercentSlide when a later call sees a level different from before_account_lv;
	/// getBossResult2 reads it to decide whether to show the level-up effect and popup.
	/// </summary>
	bool account_lv_changed = false;

	public GameObject AccountLevelUpPopup;
	public GameObject LevelUpEffectPrefab;

	/// <summary>
	/// -1 means no level has been recorded yet; the first setExpPercentSlide call stores the
	/// current level here, and later calls compare against it.
	/// </summary>
	int before_account_lv = -1;
	string boss_battle_id = string.Empty;
	
	void OnEnable(){
		if(!checkQuestPrefab()) {
			getBossResult();
		}
	}

	void Start () {
		setExpPercentSlide (false);

		MainDataManager.GetEquipCharManager().B(A.MEB.WBB.H, this.gameObject,
                                                             new A.MEB.YBB(delegate {
			setExpPercentSlide(true);
		}));
	}
	
	private void getBossResult() {
		foreach( GameObject obj in OnGameObjectList ) {
			obj.SetActive(true);
		}
		foreach( GameObject obj in OffGameObjectList ) {
			obj.SetActive(false);
		}
		boss_battle_id = MainDataManager.GetLeagueManager().GetBossBattleID();
		MainDataManager.GetLeagueManager().D(boss_battle_id, BattleScript.instance.GetBattleTime(),
                                                                          new A.EU.US(
			setBossResult
		));
	}

	private void getBossResult2() {
		A.UserAccount userAccount = MainDataManager.GetEquipCharManager().gmn();

		if(AccountLevelLabel != null) {
			AccountLevelLabel.text = "LV" + userAccount.ACCOUNT_LV;
			AccountLevelExpLabel.text = Math.Floor(userAccount.ACCOUNT_EXP_PERC) + "%";

			if(account_lv_changed) {
				GameObject levelUpEffect = (GameObject) Instantiate(LevelUpEffectPrefab);
				levelUpEffect.transform.parent = AccountLevelLabel.gameObject.transform;
				levelUpEffect.transform.localPosition = new Vector3(0f, 0f, -10f);

				AccountLevelUpPopup.SetActive(true);
			}
		}
		GameExtensions.InvokeDelayed(this, new Action(delayGetBossResultObject), 1f);
	}

	private void setBossResult(A.JLB br) {
		// A failed result leaves every bonus and reward label at its prefab value.
		if(!br.RESULT) {
			return;
		}
		MainDataManager.GetEquipCharManager().B(A.MEB.VBB.C);
		MainDataManager.GetEquipCharManager().B(A.MEB.VBB.C);

		A.JR.B(PartyBonusIcon, br.bonus_type);
		PartyBonusLabel.text = br.bonus_value.ToString();

		BossRewardInfo rewardInfo = MainDataManager.GetStageManager().GetBossReward(br.reward.REWARD_VALUE);
		BossRewardLabel.text = rewardInfo.TITLE;
		BossBadgeLabel.text = br.B_BADGE.ToString();
	}

	void delayGetBossResultObject() {
		foreach( GameObject obj in OffGameObjectList ) {
			obj.SetActive(true);
		}
	}

	void returnToStage() {
		MainDataManager.GetLeagueManager().I("BATTLE");
		MainDataManager.LoadScene("LoadingScene");
	}

	bool checkQuestPrefab() {
		A.UserQuest questInfo = MainDataManager.GetEquipCharManager().gmy();
		if(questInfo == null) {
			return false;
		}
		A.QuestInfo questData = MainDataManager.GetStageManager().GetQuest(questInfo.QUEST_IDX);
		if(questData == null) {
			return false;
		}
		if(questData.CLEAR_TYPE == "STAGE") {
			if(questData.CLEAR_VALUE == GameCore.PlayerPrefsUtil.GetInt("BATTLE_STAGE")) {
				// Returning true makes OnEnable skip getBossResult, so this controller requests no
				// boss result and does not toggle the On/Off lists.
				if(questData.ENDBATTLE_PREFAB != string.Empty) {
					GameObject tutorialManager = (GameObject)Instantiate(Resources.Load("NewTutorial/Quest/" + questData.ENDBATTLE_PREFAB, typeof(GameObject)));
					tutorialManager.name = "TutorialManager";
					return true;
				}
			}
		}
		return false;
	}

	public void setExpPercentSlide(bool ani) {
		if(AccountLevelSlider == null) {
			return;
		}

		A.UserAccount userAccount = MainDataManager.GetEquipCharManager().gmn();

		// Immediate path: the labels and slider are set directly, so 40 percent becomes slider
		// value 0.4.
		if (!ani){
			AccountLevelLabel.text = "LV" + userAccount.ACCOUNT_LV;
			AccountLevelExpLabel.text = Math.Floor(userAccount.ACCOUNT_EXP_PERC) + "%";
			AccountLevelSlider.GetComponent<SliderFade>().oneIsZero = true;
			AccountLevelSlider.GetComponent<SliderFade>().C(userAccount.ACCOUNT_EXP_PERC / 100f);
		}
		else {
			GameExtensions.InvokeDelayed(this,delegate(){
				AccountLevelSlider.GetComponent<SliderFade>().oneIsZero = true;
				// The target adds the whole levels gained, so going from level 5 to 6 at 40
				// percent animates to 1.4; the delegate reads before_account_lv when it fires 1.5
				// seconds later.
				AccountLevelSlider.GetComponent<SliderFade>().B(userAccount.ACCOUNT_EXP_PERC / 100f + (userAccount.ACCOUNT_LV - before_account_lv));
			},1.5f);
		}

		if(before_account_lv == -1) {
			before_account_lv = userAccount.ACCOUNT_LV;
		}
		else if(before_account_lv != userAccount.ACCOUNT_LV) {
			account_lv_changed = true;
		}

		if(ani) {
			GameExtensions.InvokeDelayed(this, new Action(getBossResult2), 2f);	
		}
	}
}
