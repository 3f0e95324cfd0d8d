/*
 * Drives the stage victory result screen through timed steps. When it is enabled, it either spawns
 * a quest tutorial prefab and waits, or it grades the win from the surviving units, shows the
 * grade and sends the stage result to the quest manager. Update counts time, and the screen moves
 * to the reward step only after both Step2Delay has passed and the server result has arrived, in
 * either order. After the reward or summon step, the summary step checks achievements and account
 * level before it reveals the gold and the final buttons. Every exit button leaves through
 * WorldMap to the loading scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using A;
using GameCore;

public class NewResultVictoryController : MonoBehaviour
{
	public GameObject Step1Layer;

	public GameObject Step2Layer;

	public GameObject Step2_1Layer;

	public GameObject Step3Layer;

	public GameObject RewardLayer;

	public GameObject ExpLayerLayer;

	public GameObject[] gradeObject;

	public GameObject[] summaryGradeObject;

	public GameObject Gold;

	public GameObject LastBtnLayer;

	/// <summary>
	/// Seconds that Update waits after the normal flow starts before it marks the timer side of the
	/// advance condition as met.
	/// </summary>
	public float Step2Delay = 1.5f;

	public RewardSummaryController reward1Controller;

	public RewardSummaryController reward2Controller;

	public UILabel clearTimeLabel;

	public UILabel oneMoreCostLabel;

	public UISprite oneMoreCostSprite;

	public GameObject NextLockedLayer;

	public GameObject NormalBtnLayer;

	public GameObject DropBtnLayer;

	public UILabel StageNameLabel;

	public UILabel AccountLevelLabel;

	public UISlider AccountLevelSlider;

	public UILabel AccountLevelExpLabel;

	public UILabel ResultAccountLevelLabel;

	public UISlider ResultAccountLevelSlider;

	public UILabel ResultAccountLevelExpLabel;

	public GameObject AccountLevelUpPopup;

	public GameObject AchievementRewardPopup;

	public GameObject LevelUpEffectPrefab;

	public GameObject DefenceLayer;

	public GameObject SummonRetryButton;

	/// <summary>
	/// Set by setExpPercentSlide when the account level it reads differs from the level stored on
	/// its first call; it drives the level-up effect and the popup.
	/// </summary>
	private bool account_lv_changed;

	private bool check1;

	private bool check2;

	/// <summary>
	/// True while a tutorial prefab from checkQuestPrefab owns the flow; in that state Update does
	/// nothing and no result is sent until battleEnd2 clears it.
	/// </summary>
	private bool questPrefab;

	/// <summary>
	/// Result grade counted from 1; showResultGrade indexes gradeObject and summaryGradeObject with
	/// grade - 1, so the value must stay within both arrays.
	/// </summary>
	private int grade = -1;

	/// <summary>
	/// Stays -1 until the first setExpPercentSlide call stores the account level, which later calls
	/// compare against.
	/// </summary>
	private int before_account_lv = -1;

	/// <summary>
	/// Seconds added up in Update since the normal flow began.
	/// </summary>
	private float t;

	private int alive_helper_cnt;

	private int alive_myunit_cnt;

	private int clear_time;

	private bool showBtlEnd;

	private FLB battleResult;

	/// <summary>
	/// Set when the stage result reply arrives; nextStep runs only when both this and timePass are
	/// true.
	/// </summary>
	private bool resultReceive;

	private bool timePass;

	/// <summary>
	/// Guards nextStep so the reward step is set up only once, even if both triggers fire.
	/// </summary>
	private bool showNextStep;

	private void OnEnable()
	{
		// Either a tutorial prefab takes over, or the normal result flow starts at once.
		if (this.checkQuestPrefab())
		{
			this.questPrefab = true;
		}
		else
		{
			this.battleEnd();
		}
	}

	private void Start()
	{
		// The first call, without animation, stores the pre-battle account level; the callback
		// registered below calls it again with animation, so the slider moves and a level change
		// is detected.
		this.setExpPercentSlide(false);
		MainDataManager.GetEquipCharManager().B(MEB.WBB.H, base.gameObject, delegate
		{
			this.setExpPercentSlide(true);
		});
		this.DropBtnLayer.SetActive(MainDataManager.GetQuestManager().gja());
		this.NormalBtnLayer.SetActive(!MainDataManager.GetQuestManager().gja());
	}

	private void Update()
	{
		if (this.questPrefab)
		{
			return;
		}
		// Once t passes Step2Delay, the timer side is marked exactly once; check2 is set after 5
		// seconds.
		this.t += Time.deltaTime;
		if (!this.check1 && this.t > this.Step2Delay)
		{
			this.check1 = true;
			this._nextStep();
		}
		if (!this.check2 && this.t > 5f)
		{
			this.check2 = true;
		}
	}

	/// <summary>
	/// Returns true only when the user's current quest is a STAGE clear quest for the stage just
	/// played and names an end-of-battle prefab that loads from Resources under NewTutorial/Quest.
	/// The instance is named TutorialManager so that goSummaryFpoint can find it with
	/// GameObject.Find.
	/// </summary>
	private bool checkQuestPrefab()
	{
		UserQuest myInfo = MainDataManager.GetEquipCharManager().gmy();
		if (myInfo == null)
		{
			return false;
		}
		QuestInfo questInfo = MainDataManager.GetStageManager().GetQuest(myInfo.QUEST_IDX);
		if (questInfo == null)
		{
			return false;
		}
		if (questInfo.CLEAR_TYPE == "STAGE")
		{
			if (questInfo.CLEAR_VALUE == GameCore.PlayerPrefsUtil.GetInt("BATTLE_STAGE"))
			{
				if (questInfo.ENDBATTLE_PREFAB != string.Empty)
				{
					UnityEngine.Object @object = Resources.Load("NewTutorial/Quest/" + questInfo.ENDBATTLE_PREFAB, typeof(GameObject));
					if (@object != null)
					{
						GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(@object);
						gameObject.name = "TutorialManager";
						return true;
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Leaves tutorial mode so that Update starts timing, then runs the normal end flow.
	/// </summary>
	private void battleEnd2()
	{
		this.questPrefab = false;
		this.battleEnd();
	}

	private void battleEnd()
	{
		this.setInit();
		EU battleDataMgr = MainDataManager.GetLeagueManager();
		this.alive_myunit_cnt = battleDataMgr.H();
		int totalMyUnitCount = battleDataMgr.I();
		this.alive_helper_cnt = battleDataMgr.J();
		// The clear time is split into minutes and seconds, each padded to two digits: 125 seconds
		// gives 02:05.
		this.clear_time = BattleScript.instance.GetBattleTime();
		int num = this.clear_time % 60;
		int num2 = this.clear_time / 60;
		this.clearTimeLabel.text = string.Format("{0}:{1}", num2.ToString("D2"), num.ToString("D2"));
		// The grade starts at 4 and loses one for each fallen own unit: 4 units with 3 alive gives
		// 3. With no own unit alive but a helper alive, the grade becomes 1.
		this.grade = 4 - (totalMyUnitCount - this.alive_myunit_cnt);
		if (this.alive_myunit_cnt == 0)
		{
			if (this.alive_helper_cnt > 0)
			{
				this.grade = 1;
			}
		}
		this.showResultGrade();
		// The next stage is BATTLE_STAGE + 1. Its button group is shown only when that stage
		// exists and its theme passes the gie check; otherwise the lock layer is set active
		// instead.
		int intValue = GameCore.PlayerPrefsUtil.GetInt("BATTLE_STAGE");
		int num3 = intValue + 1;
		StageInfo stageInfo = MainDataManager.GetQuestManager().git(num3);
		bool flag = stageInfo != null && MainDataManager.GetStageManager().gie("THEME", stageInfo.THEME);
		this.NextLockedLayer.SetActive(!flag);
		this.NextLockedLayer.transform.parent.gameObject.SetActive(flag);
	}

	/// <summary>
	/// onemoreSummonType 2 shows the crystal icon, 3 the ticket icon, and any other value gold. The
	/// cost is formatted with thousands grouping, so 12000 becomes 12,000.
	/// </summary>
	private void setInit()
	{
		string spriteName = "Icon_Money_Gold";
		if (MainDataManager.GetStageManager().cjf.onemoreSummonType == 2)
		{
			spriteName = "Icon_Money_Crystal";
		}
		else if (MainDataManager.GetStageManager().cjf.onemoreSummonType == 3)
		{
			spriteName = "Icon_Money_Ticket";
		}
		this.oneMoreCostSprite.spriteName = spriteName;
		this.oneMoreCostLabel.text = string.Format("{0:#,0}", MainDataManager.GetStageManager().cjf.onemoreSummonValue);
	}

	/// <summary>
	/// Hides every main grade object, then shows the one for the current grade in both arrays
	/// (grade 3 uses index 2), shows step 1 and sends the result.
	/// </summary>
	public void showResultGrade()
	{
		GameObject[] array = this.gradeObject;
		foreach (GameObject gameObject in array)
		{
			gameObject.SetActive(false);
		}
		this.gradeObject[this.grade - 1].SetActive(true);
		this.summaryGradeObject[this.grade - 1].SetActive(true);
		this.Step1Layer.SetActive(true);
		this.stageBattleEnd();
	}

	/// <summary>
	/// Sends theme, stage, grade, surviving unit count, clear time and unit data, with
	/// displayResultStageWin as the callback for the reply.
	/// </summary>
	private void stageBattleEnd()
	{
		MainDataManager.GetLeagueManager().SetBattleBoss(null);
		int intValue = GameCore.PlayerPrefsUtil.GetInt("BATTLE_STAGE");
		int intValue2 = GameCore.PlayerPrefsUtil.GetInt("BATTLE_THEME");
		string unitIdxData = BattleScript.instance.GetUnitIdxData();
		MainDataManager.GetQuestManager().D(intValue2, intValue, this.grade, this.alive_myunit_cnt, this.clear_time, unitIdxData, this.displayResultStageWin);
	}

	/// <summary>
	/// Handles the stage result reply. A newly opened theme schedules the banner after 2.5 seconds
	/// and passes the next theme number to gix; otherwise gix gets 0.
	/// </summary>
	private void displayResultStageWin(FLB br)
	{
		this.showBtlEnd = true;
		if (br.OPEN_NEXT_THEME)
		{
			Util.GameExtensions.InvokeDelayed(MainDataManager.instance, delegate
			{
				MainDataManager.instance.NotifyView("ShowNewThemeBanner");
				MainDataManager.GetQuestManager().C(MainDataManager.GetQuestManager().C(GameCore.PlayerPrefsUtil.GetInt("BATTLE_THEME") + 1));
			}, 2.5f);
			MainDataManager.GetQuestManager().gix(GameCore.PlayerPrefsUtil.GetInt("BATTLE_THEME") + 1);
			MainDataManager.instance.openNewTheme = true;
		}
		else
		{
			MainDataManager.instance.openNewTheme = false;
			MainDataManager.GetQuestManager().gix(0);
		}
		// battleResult is stored before resultReceive is set, because nextStep, the summary
		// methods and WorldMap all read it.
		this.battleResult = br;
		MainDataManager.GetLeagueManager().setResultPoint(br.REVIEW);
		Util.GameExtensions.InvokeDelayed(MainDataManager.instance, delegate
		{
			MainDataManager.GetQuestManager().C(MainDataManager.GetQuestManager().C(GameCore.PlayerPrefsUtil.GetInt("BATTLE_THEME")));
			MainDataManager.GetBattleManager().B(A.TBB.GZ.B);
			MainDataManager.GetEquipCharManager().B(MEB.VBB.G);
		}, 3f);
		this.resultReceive = true;
		// If the timer has already run out, this reply is the later of the two triggers, so the
		// screen advances now.
		if (this.timePass && this.resultReceive)
		{
			this.nextStep();
		}
		int intValue3 = GameCore.PlayerPrefsUtil.GetInt("BATTLE_STAGE");
		StageInfo stage = MainDataManager.GetQuestManager().git(intValue3);
		this.StageNameLabel.text = stage.STAGE_NAME;
	}

	/// <summary>
	/// Timer side of the advance condition: it advances only if the reply is already in; otherwise
	/// displayResultStageWin advances later.
	/// </summary>
	private void _nextStep()
	{
		this.timePass = true;
		if (this.timePass)
		{
			if (this.resultReceive)
			{
				this.nextStep();
			}
		}
	}

	private void nextStep()
	{
		// Stage 20001 skips the reward steps and leaves the result screen directly.
		if (GameCore.PlayerPrefsUtil.GetInt("BATTLE_STAGE") == 20001)
		{
			this.WorldMap();
			return;
		}
		if (this.showNextStep)
		{
			return;
		}
		this.showNextStep = true;
		// A first stage reward sends the player to the summon step with all three rewards; without
		// one, the summary step starts at once. The summon retry button is hidden for
		// DAILY_DUNGEON themes.
		if (this.battleResult.STAGE_REWARD_1 != null)
		{
			VictorySummonController component = this.Step2Layer.GetComponent<VictorySummonController>();
			component.setRewards(this.battleResult.STAGE_REWARD_1, this.battleResult.STAGE_REWARD_2, this.battleResult.STAGE_REWARD_3);
			this.Step1Layer.SetActive(false);
			this.Step2Layer.SetActive(true);
			int intValue = GameCore.PlayerPrefsUtil.GetInt("BATTLE_STAGE");
			StageInfo stage = MainDataManager.GetQuestManager().git(intValue);
			Util.GameExtensions.SetActiveSafe(this.SummonRetryButton, stage.GetTheme().THEME_TYPE != "DAILY_DUNGEON");
		}
		else
		{
			this.Step1Layer.SetActive(false);
			this.Step3Layer.SetActive(true);
			this.checkCheck();
		}
	}

	public void goLobby()
	{
		MainDataManager.GetEquipCharManager().IB("LOBBY");
		this.WorldMap();
	}

	/// <summary>
	/// Sets STAGE_LIST as the destination and passes the current stage to gpa before leaving;
	/// retryStage does the same with STAGE.
	/// </summary>
	private void returnToStage()
	{
		MainDataManager.GetEquipCharManager().IB("STAGE_LIST");
		MainDataManager.GetEquipCharManager().gpa(GameCore.PlayerPrefsUtil.GetInt("BATTLE_STAGE"));
		this.WorldMap();
	}

	private void retryStage()
	{
		MainDataManager.GetEquipCharManager().IB("STAGE");
		MainDataManager.GetEquipCharManager().gpa(GameCore.PlayerPrefsUtil.GetInt("BATTLE_STAGE"));
		this.WorldMap();
	}

	/// <summary>
	/// The target is BATTLE_STAGE + 1. A missing stage shows a toast and stays on the screen, and a
	/// theme that fails gie shows a toast with the level from gif. When the next stage is in
	/// another theme, Set_MyTheme runs first and navigation happens only in its callback.
	/// </summary>
	private void nextStage()
	{
		int num = GameCore.PlayerPrefsUtil.GetInt("BATTLE_STAGE") + 1;
		StageInfo stageInfo = MainDataManager.GetQuestManager().git(num);
		if (stageInfo == null)
		{
			MainViewController.ToastAlert(Localizer.Translate("다음 모험 정보가 없습니다."));
			return;
		}
		bool flag = MainDataManager.GetStageManager().gie("THEME", stageInfo.THEME);
		if (flag)
		{
			StageInfo stage = MainDataManager.GetQuestManager().git(GameCore.PlayerPrefsUtil.GetInt("BATTLE_STAGE"));
			if (stage.THEME != stageInfo.THEME)
			{
				MainDataManager.GetQuestManager().Set_MyTheme(stageInfo.THEME, delegate(VLB ret)
				{
					MainDataManager.GetEquipCharManager().IB("STAGE");
					MainDataManager.GetEquipCharManager().gpa(GameCore.PlayerPrefsUtil.GetInt("BATTLE_STAGE") + 1);
					this.WorldMap();
				});
			}
			else
			{
				MainDataManager.GetEquipCharManager().IB("STAGE");
				MainDataManager.GetEquipCharManager().gpa(GameCore.PlayerPrefsUtil.GetInt("BATTLE_STAGE") + 1);
				this.WorldMap();
			}
		}
		else
		{
			ContentOpenInfo accountLevelInfo = MainDataManager.GetStageManager().gif("THEME", stageInfo.THEME);
			MainViewController.ToastAlert(Localizer.Translate("계정LV _LEVEL_이상 입장 가능합니다.").Replace("_LEVEL_", accountLevelInfo.LEVEL.ToString()), base.gameObject);
		}
	}

	private void confirmStage()
	{
		this.WorldMap();
	}

	/// <summary>
	/// Reads battleResult, so it expects the stage result reply to have arrived. A newly opened
	/// theme sets THEME_LIST as the destination before the loading scene is queued.
	/// </summary>
	private void WorldMap()
	{
		MainDataManager.GetLeagueManager().G(string.Empty);
		if (this.battleResult.OPEN_NEXT_THEME)
		{
			MainDataManager.GetEquipCharManager().IB("THEME_LIST");
		}
		MainDataManager.GetLeagueManager().I("BATTLE");
		MainDataManager.LoadSceneLater("LoadingScene");
	}

	/// <summary>
	/// goSummary1 shows one reward panel and goSummary2 shows two, both filled from the stored
	/// result before the summary step.
	/// </summary>
	private void goSummary1()
	{
		this.reward1Controller.setReward(this.battleResult.STAGE_REWARD_1);
		this.reward1Controller.gameObject.SetActive(true);
		this.reward2Controller.gameObject.SetActive(false);
		this.goSummary();
	}

	private void goSummary2()
	{
		this.reward1Controller.setReward(this.battleResult.STAGE_REWARD_1);
		this.reward2Controller.setReward(this.battleResult.STAGE_REWARD_2);
		this.reward1Controller.gameObject.SetActive(true);
		this.reward2Controller.gameObject.SetActive(true);
		this.goSummary();
	}

	/// <summary>
	/// When a TutorialManager object exists, the tutorial gets NextTutorial instead; otherwise the
	/// stage's BONUS_F_PT is shown as an F_PT reward.
	/// </summary>
	private void goSummaryFpoint()
	{
		if (GameObject.Find("TutorialManager") != null)
		{
			GameObject.Find("TutorialManager").SendMessage("NextTutorial");
		}
		else
		{
			int intValue = GameCore.PlayerPrefsUtil.GetInt("BATTLE_STAGE");
			StageInfo stage = MainDataManager.GetQuestManager().git(intValue);
			RewardInfo reward = new RewardInfo();
			reward.REWARD_TYPE = "F_PT";
			reward.REWARD_VALUE = stage.BONUS_F_PT;
			this.reward1Controller.setReward(reward);
			this.reward1Controller.gameObject.SetActive(true);
			this.goSummary();
		}
	}

	/// <summary>
	/// Hides both step 2 layers so that whichever one was open closes, then starts the summary
	/// checks.
	/// </summary>
	private void goSummary()
	{
		this.Step2Layer.SetActive(false);
		this.Step2_1Layer.SetActive(false);
		this.Step3Layer.SetActive(true);
		this.checkCheck();
	}

	/// <summary>
	/// Both checks are called before the test, so neither is skipped. When either reports
	/// something, DefenceLayer is deactivated after 1.5 seconds instead of at once.
	/// </summary>
	private void checkCheck()
	{
		bool flag = this.checkAchievement();
		bool flag2 = this.checkAccount();
		if (flag || flag2)
		{
			Util.GameExtensions.InvokeDelayed(this, delegate
			{
				this.DefenceLayer.SetActive(false);
			}, 1.5f);
		}
		else
		{
			this.DefenceLayer.SetActive(false);
		}
	}

	/// <summary>
	/// Fills whichever level labels are assigned, with the exp percent floored (57.8 shows as 57%).
	/// When the level changed, it adds the level-up effect under the level label. Half a second
	/// later, checkAccountLevelup decides the next step. Returns whether the level changed.
	/// </summary>
	private bool checkAccount()
	{
		UserAccount mySimpleInfo = MainDataManager.GetEquipCharManager().gmn();
		if (this.AccountLevelLabel != null)
		{
			this.AccountLevelLabel.text = "LV" + mySimpleInfo.ACCOUNT_LV;
			if (this.account_lv_changed)
			{
				GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.LevelUpEffectPrefab);
				gameObject.transform.parent = this.AccountLevelLabel.gameObject.transform;
				gameObject.transform.localPosition = new Vector3(0f, 0f, -10f);
				MainDataManager.GetEquipCharManager().B(MEB.VBB.G);
				Toast.Analytics.GameAnalytics.traceLevelUp(mySimpleInfo.ACCOUNT_LV);
			}
		}
		if (this.AccountLevelExpLabel != null)
		{
			this.AccountLevelExpLabel.text = Math.Floor(mySimpleInfo.ACCOUNT_EXP_PERC) + "%";
		}
		if (this.ResultAccountLevelLabel != null)
		{
			this.ResultAccountLevelLabel.text = "LV" + mySimpleInfo.ACCOUNT_LV;
			this.ResultAccountLevelExpLabel.text = Math.Floor(mySimpleInfo.ACCOUNT_EXP_PERC) + "%";
			this.ResultAccountLevelSlider.sliderValue = mySimpleInfo.ACCOUNT_EXP_PERC / 100f;
		}
		Util.GameExtensions.InvokeDelayed(this, this.checkAccountLevelup, 0.5f);
		return this.account_lv_changed;
	}

	/// <summary>
	/// Without a level change, the gold and the final buttons appear now; with one, only the
	/// level-up popup is activated here.
	/// </summary>
	private void checkAccountLevelup()
	{
		if (!this.account_lv_changed)
		{
			this.showLastBtn();
			return;
		}
		if (this.AccountLevelUpPopup != null)
		{
			this.AccountLevelUpPopup.SetActive(true);
		}
	}

	private void showLastBtn()
	{
		this.ExpLayerLayer.SetActive(false);
		this.RewardLayer.SetActive(true);
		// With a NumberSpinner, the gold counts up from 0 to the result's GOLD; without one, the
		// label shows the value prefixed with +.
		NumberSpinner component = this.Gold.GetComponentInChildren<UILabel>().GetComponent<NumberSpinner>();
		if (component != null)
		{
			component.SetValueNow(0);
			component.BeInterpolatedTo(this.battleResult.GOLD);
		}
		else
		{
			this.Gold.GetComponentInChildren<UILabel>().text = "+" + this.battleResult.GOLD;
		}
		if ((bool)this.LastBtnLayer)
		{
			this.LastBtnLayer.SetActive(true);
		}
	}

	/// <summary>
	/// Returns early when no slider is assigned, so before_account_lv and account_lv_changed are
	/// never set in that case. With ani, the target adds the levels gained to the fraction: 30
	/// percent after rising from level 5 to 6 gives 0.3 + 1 = 1.3.
	/// </summary>
	public void setExpPercentSlide(bool ani)
	{
		if (this.AccountLevelSlider == null)
		{
			return;
		}
		UserAccount mySimpleInfo = MainDataManager.GetEquipCharManager().gmn();
		float value;
		if (ani)
		{
			this.AccountLevelSlider.GetComponent<SliderFade>().oneIsZero = true;
			value = mySimpleInfo.ACCOUNT_EXP_PERC / 100f + (float)(mySimpleInfo.ACCOUNT_LV - this.before_account_lv);
			this.AccountLevelSlider.GetComponent<SliderFade>().B(value);
		}
		else
		{
			this.AccountLevelSlider.GetComponent<SliderFade>().oneIsZero = true;
			value = mySimpleInfo.ACCOUNT_EXP_PERC / 100f;
			this.AccountLevelSlider.GetComponent<SliderFade>().C(value);
		}
		// The first call only stores the level; any later call that reads a different level marks
		// a change.
		if (this.before_account_lv == -1)
		{
			this.before_account_lv = mySimpleInfo.ACCOUNT_LV;
		}
		else if (this.before_account_lv != mySimpleInfo.ACCOUNT_LV)
		{
			this.account_lv_changed = true;
		}
	}

	/// <summary>
	/// Looks for an ACTIVE_STAGE or ELITE_ACTIVE_STAGE entry in REWARD_DONE state and keeps the
	/// first one found. DAILY_MISSION is searched only when ACHIEVEMENT has none. A match is handed
	/// to the popup's controller, but the popup itself is not activated here.
	/// </summary>
	private bool checkAchievement()
	{
		bool result = false;
		List<UserAchievement> list = MainDataManager.GetEquipCharManager().gnp("ACHIEVEMENT");
		UserAchievement target = null;
		foreach (UserAchievement item in list)
		{
			if (!(item.ACHIEVEMENT.SUMMARY_KEY == "ACTIVE_STAGE") && !(item.ACHIEVEMENT.SUMMARY_KEY == "ELITE_ACTIVE_STAGE"))
			{
				continue;
			}
			if (item.STATUS == "REWARD_DONE" && !result)
			{
				target = item;
				result = true;
			}
		}
		if (!result)
		{
			List<UserAchievement> list2 = MainDataManager.GetEquipCharManager().gnp("DAILY_MISSION");
			foreach (UserAchievement item2 in list2)
			{
				if (!(item2.ACHIEVEMENT.SUMMARY_KEY == "ACTIVE_STAGE") && !(item2.ACHIEVEMENT.SUMMARY_KEY == "ELITE_ACTIVE_STAGE"))
				{
					continue;
				}
				if (item2.STATUS == "REWARD_DONE" && !result)
				{
					target = item2;
					result = true;
				}
			}
		}
		if (result)
		{
			AchievementResultMainController component = this.AchievementRewardPopup.GetComponent<AchievementResultMainController>();
			if (component != null)
			{
				component.setAchievement(target);
			}
		}
		return result;
	}
}
