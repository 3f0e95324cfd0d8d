/*
 * Sets up the adventure menu layer each time it is enabled, based on the sub mode string. In STAGE
 * mode it looks up the stored stage's THEME, passes that theme to the quest manager and rebuilds
 * the list. In LOBBY mode it deactivates the layer again. It also switches between normal and
 * elite themes through each theme's PRE_THEME and keeps the ticket count label current.
 */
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
    // The listeners are added in Start, so the label is also refreshed directly in OnEnable.
    MainDataManager.instance.addEventListener(A.MEB.WBB.C, gameObject, new A.MEB.YBB(setRaidTicket));
    MainDataManager.instance.addEventListener(A.MEB.WBB.P, gameObject, new A.MEB.YBB(dailyReset));

  }

  void OnDisable() {

  }

  void OnEnable() {
    setStageListView ();


    string subMode = MainDataManager.GetEquipCharManager().goc();

    if (subMode == "STAGE") {     
      int stage_idx = MainDataManager.GetEquipCharManager().goh();
      A.StageInfo info = MainDataManager.GetQuestManager().git (stage_idx);

      A.ThemeInfo theme = MainDataManager.GetQuestManager().C (info.THEME);

      MainDataManager.GetQuestManager().B (theme);

      initLayer ();
    }
    if (subMode == "STAGE_LIST") {
    }
    if (subMode == "LOBBY") {
      gameObject.SetActive (false);
    }

    // This still runs in LOBBY mode, after the layer has been deactivated.
    setRaidTicket ();

  }

  void setRaidTicket() {
    A.UserEssence ticker = MainDataManager.GetEquipCharManager().gmv ();
    RaidTicketCountLabel.text = ticker.CNT.ToString ();
  }

  void setStageListView() {
  }

  public void initLayer ()
  {
    // The result of gje decides which checkbox is ticked: true ticks normal, false ticks elite.
    // The list is rebuilt afterwards.
    bool isNormal = MainDataManager.GetQuestManager().gje ();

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
    A.ThemeInfo theme = MainDataManager.GetQuestManager().giz ();

    // A SPECIAL theme is first replaced by the theme named by its PRE_THEME, and then the type
    // check runs.
    if (theme.THEME_TYPE == "SPECIAL") {
      theme = MainDataManager.GetQuestManager().C (theme.PRE_THEME);
      MainDataManager.GetQuestManager().B (theme);
    }

    if ( theme.THEME_TYPE == "ELITE" ) {
      return;
    }

    A.ThemeInfo nextTheme = MainDataManager.GetQuestManager().C (theme.PRE_THEME);
    // The open check uses theme.PRE_THEME. If it fails, the normal checkbox is ticked back and a
    // toast shows the required LEVEL.
    bool pass_cond = MainDataManager.instance.checkOpenContents ("THEME", theme.PRE_THEME);
    if (!pass_cond) {
      NormalBtnLayer.GetComponent<UICheckbox> ().isChecked = true;

      A.ContentOpenInfo cond = MainDataManager.instance.getContentOpenCondition ("THEME", theme.PRE_THEME);
      MainViewController.ToastAlert (Localizer.Translate("계정LV _LEVEL_이상 입장 가능합니다.").Replace ("_LEVEL_", cond.LEVEL.ToString ()));
      return;
    }

    MainDataManager.GetQuestManager().B (nextTheme);

    MainDataManager.GetQuestManager().C (false);
    stageMainCtrl.setThemeStageList ();
  }

  void goNormalTheme() {
    A.ThemeInfo theme = MainDataManager.GetQuestManager().giz ();

    // If the current theme is already a STAGE theme, nothing changes.
    if (theme.THEME_TYPE == "STAGE") {
      return;
    }

    A.ThemeInfo nextTheme = MainDataManager.GetQuestManager().C (theme.PRE_THEME);

    MainDataManager.GetQuestManager().B (nextTheme);
    MainDataManager.GetQuestManager().C (true);
    stageMainCtrl.setThemeStageList ();
  }


  void dailyReset() {
    // The layer is refreshed only while visible; a hidden layer is set up on its next OnEnable.
    if (gameObject.activeInHierarchy) {
      initLayer ();
    }
  }
}
