/*
 * Shows the current daily-stage theme, its remaining daily entries and a countdown.
 * setThemeStageList reads the theme from the quest manager's giz. showStage then shows or creates
 * one DailyStageThemeController per theme number, and checkTryCnt fetches the "DAILYCOUNT" try
 * count for that theme and writes the entry label. setCooltime runs every frame from Update and
 * after each try-count refresh; it sets is_pass_cooltime, which get_is_pass_cooltime returns. A
 * DAILY_UPDATE event registered in Start also triggers checkTryCnt.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using A;

public class DailyStageMainController : MonoBehaviour {


	public UILabel themeTitle;
	public UILabel todayCountLabel;
	public UILabel dailyCoolTimeLabel;

	public GameObject StageListLayer;
	public GameObject stageTemplate;
	public UISprite themeThumbSprite;

	/// <summary>
	/// Caches one theme view per THEME number, so a theme shown again reactivates its existing
	/// instance instead of instantiating the template again.
	/// </summary>
	public Dictionary<int, DailyStageThemeController> themeMap;

	private ThemeInfo theme;

	//SET TRY COUNT AFTER SET CURRENT STAGE THEME
	private TryCountResult dailyTryCntInfo = new TryCountResult();

	private bool is_pass_cooltime = false;
	private bool is_enable_check_try_cnt = false;

	public DailyStageMainController(){}

	void OnEnable()
	{
		is_enable_check_try_cnt = false;

		// Counts are refreshed on enable only when the stored theme is still the current one. The
		// flag then tells the next showStage call that this refresh already happened.
		if(theme != null)
		{
			ThemeInfo now_theme = MainDataManager.GetQuestManager().giz();

			if(now_theme != null && theme.THEME == now_theme.THEME){
				is_enable_check_try_cnt = true;
				checkTryCnt();
			}
		}	
	}

	void Start(){
		MainDataManager.instance.AddEvent(MainDataEvent.DAILY_UPDATE, this.gameObject, new A.MEB.YBB(checkTryCnt));
	}

	void Update(){
		if(dailyCoolTimeLabel != null){
			setCooltime();
		}
	}

	public void setThemeStageList()
	{
		theme = MainDataManager.GetQuestManager().giz();

		showStage(theme);

		checkStage();
	}

	private void checkTryCnt()
	{
		if(theme == null)
		{
			return;
		}

		dailyTryCntInfo = MainDataManager.instance.getBossTryCount("DAILYCOUNT", theme.THEME);

		if(dailyTryCntInfo == null)
		{
			return;
		}

		if(todayCountLabel != null)
		{
			// Remaining entries are clamped at zero. With MAX_TRY_CNT 5 and TRY_CNT 7 the
			// difference of -2 becomes 0, and the label ends in (0/5).
			int label_value = dailyTryCntInfo.MAX_TRY_CNT - dailyTryCntInfo.TRY_CNT;

			label_value = (label_value < 0)? 0 : label_value;

			todayCountLabel.text = MR.B("오늘입장") + " (" + label_value + "/" + dailyTryCntInfo.MAX_TRY_CNT + ")";
		}

		setCooltime();
	}

	public void showStage(ThemeInfo theme)
	{
		if(themeMap == null)
		{
			themeMap = new Dictionary<int, DailyStageThemeController>();
		}

		themeThumbSprite.spriteName = theme.SPRITE_NAME;
		themeTitle.text = theme.TITLE;
		
		// Every cached theme view is hidden first, so only the view for this theme stays visible.
		foreach(KeyValuePair<int, DailyStageThemeController> entry in themeMap)
		{
			entry.Value.gameObject.SetActive(false);
		}

		if(themeMap.ContainsKey(theme.THEME))
		{
			DailyStageThemeController themeCtrl = themeMap[theme.THEME];
			themeCtrl.gameObject.SetActive(true);
			
		} else {
			GameObject themeController = Instantiate(stageTemplate) as GameObject;
			themeController.transform.parent = this.StageListLayer.transform;
			themeController.transform.localScale = new Vector3(1 , 1, 1);
			themeController.transform.localPosition = new Vector3(170 , 0, -1);

			DailyStageThemeController themeCtrl = themeController.GetComponent<DailyStageThemeController>();
			themeCtrl.setTheme(theme);

			themeMap[theme.THEME] = themeCtrl;
		}

		// When gjf returns a stage, C(null) clears it before the matching slot is looked up. The
		// name "Stage_Slot_" plus the stage number must match an active object, because
		// GameObject.Find skips inactive ones.
		StageInfo prev_stage = MainDataManager.GetQuestManager().gjf();

		if(prev_stage != null)
		{
			MainDataManager.GetQuestManager().C((StageInfo)null);
			GameObject _button = GameObject.Find("Stage_Slot_" + prev_stage.STAGE);
			_button.SendMessage("displayStageInfo");
		}

		// Consumes the flag set by OnEnable: if it is set, one refresh is skipped; otherwise the
		// try count is fetched now.
		if(is_enable_check_try_cnt)
		{
			is_enable_check_try_cnt = false;
		} else {
			checkTryCnt();
		}
	}

	private void checkStage()
	{
	}

	public TryCountResult getTryCntInfo()
    {
        return dailyTryCntInfo;
    }

	public bool get_is_pass_cooltime()
	{
		return is_pass_cooltime;
	}

	private void setCooltime()
    {
        // The body needs a label, try-count data and a positive maximum. Without all three,
        // neither the label nor is_pass_cooltime changes.
        if (dailyCoolTimeLabel != null && dailyTryCntInfo != null && dailyTryCntInfo.MAX_TRY_CNT > 0)
        {
            DateTime reset_at = GameUtil.ConvertDateTime(dailyTryCntInfo.COOLTIME_RESET_AT).ToLocalTime();

            TimeSpan second = (reset_at - DateTime.Now);

			// The countdown shows only while COOLTIME_RESET_DIFF is positive and the reset time is
			// still ahead. A reset 90 seconds away shows 01:30 and keeps is_pass_cooltime false;
			// otherwise the flag becomes true.
			if(dailyTryCntInfo.COOLTIME_RESET_DIFF > 0 && second.TotalSeconds > 0){
				is_pass_cooltime = false;
				string rto_str = string.Format("{0:D2}:{1:D2}", second.Minutes, second.Seconds);
				dailyCoolTimeLabel.text = rto_str;
			}else{
				is_pass_cooltime = true;
				dailyCoolTimeLabel.text =  MR.B("입장가능");
			}
        }
    }

}
