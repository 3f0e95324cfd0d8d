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
	bool account_lv_changed = false;

	public GameObject AccountLevelUpPopup;
	public GameObject LevelUpEffectPrefab;

	int before_account_lv = -1;
	string boss_battle_id = string.Empty;
	
	void OnEnable(){
		if(!checkQuestPrefab()) {
			getBossResult();
		}
	}

	void Start () {
		setExpPercentSlide (false);

		MainDataManager.UserManager().RegisterDataChanged(UserDataManager.ChangeType.ACCOUNT_EXP, this.gameObject,
                                                             new UserDataManager.DataChangedListener(delegate {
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
		boss_battle_id = MainDataManager.BattleManager().GetBossBattleID();
		MainDataManager.BattleManager().GetBossResult(boss_battle_id, MainDataManager.BattleManager().GetStageSO(),
                                                                          new BattleDataManager.BossResultListener(
			setBossResult
		));
	}

	private void getBossResult2() {
		UserAccountInfo_S userAccount = MainDataManager.UserManager().GetUserAccountInfo();

		if(AccountLevelLabel != null) {
			AccountLevelLabel.text = "LV" + userAccount.ACCOUNT_LV;
			AccountLevelExpLabel.text = Math.Floor(userAccount.AccountLevelExpPercent) + "%";

			if(account_lv_changed) {
				GameObject levelUpEffect = (GameObject) Instantiate(LevelUpEffectPrefab);
				levelUpEffect.transform.parent = AccountLevelLabel.gameObject.transform;
				levelUpEffect.transform.localPosition = new Vector3(0f, 0f, -10f);

				AccountLevelUpPopup.SetActive(true);
			}
		}
		GameExtensions.InvokeDelayed(this, new Action(delayGetBossResultObject), 1f);
	}

	private void setBossResult(BossResultInfo br) {
		if(!br.RESULT) {
			return;
		}
		MainDataManager.UserManager().SetUserValue(UserDataManager.UserValueType.STAMINA);
		MainDataManager.UserManager().SetUserValue(UserDataManager.UserValueType.CASH);

		ItemSpriteUtil.SetItemTypeSprite(PartyBonusIcon, br.bonus_type);
		PartyBonusLabel.text = br.bonus_value.ToString();

		BossRewardInfo rewardInfo = MainDataManager.TableManager().GetBossReward(br.reward.REWARD_VALUE);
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
		QuestInfo questInfo = MainDataManager.UserManager().GetQuestInfo();
		if(questInfo == null) {
			return false;
		}
		QuestData questData = MainDataManager.TableManager().GetQuestData(questInfo.QUEST_IDX);
		if(questData == null) {
			return false;
		}
		if(questData.CLEAR_TYPE == "STAGE") {
			if(questData.CLEAR_VALUE == CrossReferManager.GetConstValue("BATTLE_STAGE")) {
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

		UserAccountInfo_S userAccount = MainDataManager.UserManager().GetUserAccountInfo();

		if (!ani){
			AccountLevelLabel.text = "LV" + userAccount.ACCOUNT_LV;
			AccountLevelExpLabel.text = Math.Floor(userAccount.AccountLevelExpPercent) + "%";
			AccountLevelSlider.GetComponent<SliderFade>().oneIsZero = true;
			AccountLevelSlider.GetComponent<SliderFade>().C(userAccount.AccountLevelExpPercent / 100f);
		}
		else {
			GameExtensions.InvokeDelayed(this,delegate(){
				AccountLevelSlider.GetComponent<SliderFade>().oneIsZero = true;
				AccountLevelSlider.GetComponent<SliderFade>().B(userAccount.AccountLevelExpPercent / 100f + (userAccount.ACCOUNT_LV - before_account_lv));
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
