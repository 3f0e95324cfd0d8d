using UnityEngine;
using System;
using GameCore;

public class MenuAdventureInitializer : MonoBehaviour
{
  public GameObject NormalBtnLayer;
  public GameObject EliteBtnLayer;
  public GameObject ThemeListLayer;
  public StageMainController stageMainCtrl;
  public UILabel RaidTicketCountLabel;



  void Start ()
  {
    MainDataManager.instance.registEvent(GameEvent.EventType.SYNC_RAID_TICKET_COUNT, gameObject, new GameEvent.OnEvent(setRaidTicket));
    MainDataManager.instance.registEvent(GameEvent.EventType.DAILY_RESET, gameObject, new GameEvent.OnEvent(dailyReset));

  }

  void OnDisable() {

  }

  void OnEnable() {
    setStageListView ();


    string subMode = MainDataManager.instance.submode();

    if (subMode == "STAGE") {     
      int stage_idx = MainDataManager.instance.useQuestId();
      UnitStageInfoBin.UnitStageInfo info = MainDataManager.instance.getUnitStageInfo (stage_idx);

      StageThemeBin.StageTheme theme = MainDataManager.instance.getStageTheme (info.THEME);

      MainDataManager.instance.currentStageTheme (theme);

      initLayer ();
    }
    if (subMode == "STAGE_LIST") {
    }
    if (subMode == "LOBBY") {
      gameObject.SetActive (false);
    }

    setRaidTicket ();

  }

  void setRaidTicket() {
    RaidTickerBin.RaidTicker ticker = MainDataManager.instance.userRaidTicket ();
    RaidTicketCountLabel.text = ticker.CNT.ToString ();
  }

  void setStageListView() {
  }

  public void initLayer ()
  {
    bool isNormal = MainDataManager.instance.isPlayNormalTheme ();

    if (isNormal) {
      NormalBtnLayer.GetComponent<UICheckbox> ().isChecked = true;
    } else {
      EliteBtnLayer.GetComponent<UICheckbox> ().isChecked = true;
    }

    stageMainCtrl.setThemeStageList ();
  }

  void closeStageList() {
    gameObject.SetActive (false);
  }

  void goEliteTheme ()
  {
    StageThemeBin.StageTheme theme = MainDataManager.instance.currentStageTheme ();

    if (theme.THEME_TYPE == "SPECIAL") {
      theme = MainDataManager.instance.getStageTheme (theme.PRE_THEME);
      MainDataManager.instance.currentStageTheme (theme);
    }

    if ( theme.THEME_TYPE == "ELITE" ) {
      return;
    }

    StageThemeBin.StageTheme nextTheme = MainDataManager.instance.getStageTheme (theme.PRE_THEME);
    bool pass_cond = MainDataManager.instance.checkPassCondition ("THEME", theme.PRE_THEME);
    if (!pass_cond) {
      NormalBtnLayer.GetComponent<UICheckbox> ().isChecked = true;

      PassConditionBin.PassCondition cond = MainDataManager.instance.getPassConditionInfo ("THEME", theme.PRE_THEME);
      MainViewController.ToastAlert (Localizer.Translate("계정LV _LEVEL_이상 입장 가능합니다.").Replace ("_LEVEL_", cond.LEVEL.ToString ()));
      return;
    }

    MainDataManager.instance.currentStageTheme (nextTheme);

    MainDataManager.instance.showsingleStageList (false);
    stageMainCtrl.setThemeStageList ();
  }

  void goNormalTheme() {
    StageThemeBin.StageTheme theme = MainDataManager.instance.currentStageTheme ();

    if (theme.THEME_TYPE == "STAGE") {
      return;
    }

    StageThemeBin.StageTheme nextTheme = MainDataManager.instance.getStageTheme (theme.PRE_THEME);

    MainDataManager.instance.currentStageTheme (nextTheme);
    MainDataManager.instance.showsingleStageList (true);
    stageMainCtrl.setThemeStageList ();
  }


  void dailyReset() {
    if (gameObject.activeInHierarchy) {
      initLayer ();
    }
  }
}
