/*
 * Launches the tutorial battle for stage index 20001. Start announces the next layer and loads
 * that stage's info. The first Update stores the stage and theme in player prefs, sets the league
 * manager up with the tutorial battle type, then chains two callbacks. __startBattle runs when the
 * league manager call with theme and stage completes, and _startBattle receives the quest
 * manager's VLB result. On success it sends ChangeScene to the SceneManager and then NextTutorial.
 * On failure it shows an alert.
 */
using A;
using System;
using UnityEngine;
using GameCore;
using Util;

public class TutorialBattleStartController : MonoBehaviour
{
    public GameObject nextTutoLayer;

    private static int TUTORIAL_STAGE_IDX = 20001;

    private bool start;

    private StageInfo stageInfo;

    private void Start()
    {
        GameObject.Find("TutorialManager").SendMessage("setNextTutorial", this.nextTutoLayer);
        // stageInfo is loaded in Start, so startBattle, called from the first Update, can read it.
        this.stageInfo = MainDataManager.GetQuestManager().git(TutorialBattleStartController.TUTORIAL_STAGE_IDX);
    }

    private void Update()
    {
        if (!this.start)
        {
            this.start = true;
            this.startBattle();
        }
    }

    private void startBattle()
    {
        PlayerPrefsUtil.SetInt("BATTLE_STAGE", this.stageInfo.STAGE, false);
        PlayerPrefsUtil.SetInt("BATTLE_THEME", this.stageInfo.THEME, false);
        MainDataManager.GetLeagueManager().B(EU.BattleType.tutorial);
        MainDataManager.GetLeagueManager().B(null, true);
        MainDataManager.GetLeagueManager().B((UnitInfo)null);
        MainDataManager.GetLeagueManager().C(this.stageInfo.THEME, this.stageInfo.STAGE, new Action(this.__startBattle));
    }

    private void __startBattle()
    {
        MainDataManager.GetQuestManager().D(this.stageInfo.THEME, this.stageInfo.STAGE, new QY.TX(this._startBattle));
    }

    private void _startBattle(VLB result)
    {
        if (result.RESULT)
        {
            MainDataManager.GetLeagueManager().G(result.RESULT_CODE);
            GameObject.Find("SceneManager").SendMessage("ChangeScene");
            // NextTutorial is sent after ChangeScene, through InvokeDelayed with a delay of zero.
            GameExtensions.InvokeDelayed(this, delegate
			{
				GameObject.Find("TutorialManager").SendMessage("NextTutorial");
			}, 0f);
        }
        else
        {
            // On failure no NextTutorial is sent, so the tutorial stays on this step.
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MR.B("스테이지 진입시 오류가 발생했습니다. 티켓이 모자를 수 있습니다."));
        }
    }
}
