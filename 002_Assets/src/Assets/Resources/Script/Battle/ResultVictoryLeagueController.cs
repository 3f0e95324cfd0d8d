/*
 * Shows the league battle victory screen. Shortly after start it works out a 1-based grade from
 * the league manager's counts, shows the matching grade label and sprite, and sends the result
 * through one of two league manager calls, chosen by gck().gpv(). Each call's callback switches
 * the reward layers, spins the reward numbers and later shows the button layer. The stage path
 * also keeps the response in battleResult for the later streak and bonus step. OnEnable must run
 * before Start so battleDataMgr is set when battleEnd fires; ok() leaves through LoadingScene.
 */
using UnityEngine;


public class ResultVictoryLeagueController : MonoBehaviour
{

    public GameObject RewardLeagueLayer;
    public GameObject RewardBuddyLayer;
    public GameObject RewardVictoryLayer;

    public float firstBtnDelay = 2;
    public float secondBtnDelay = 2;

    public UILabel Gold;
    public UILabel Badge;

    public UILabel BonusGold;

    public UILabel ContinueVictoryLabel;

    public UILabel BuddyAPT;

    public UILabel[] gradeObject;
    public GameObject[] gradeSpr;

    public GameObject btnLayer;

    public GameObject continueVictoryLayer;

    /// <summary>
    /// Assigned in OnEnable, which Unity calls before Start, so the delayed battleEnd always finds
    /// it set.
    /// </summary>
    private A.EU battleDataMgr;
    /// <summary>
    /// Set only by displayResultStageWin; setContinueResult reads it, so firstStep must not run
    /// before that callback has stored the response.
    /// </summary>
    private A.HLB battleResult;

    private int alive_helper_cnt;
    private int alive_myunit_cnt;

    /// <summary>
    /// Starts at -1 and is made 1-based in battleEnd; showResultGrade and both server calls read
    /// it.
    /// </summary>
    private int grade = -1;

    void OnEnable()
    {
        InitDataManager();
    }

    void Start()
    {
        Util.GameExtensions.InvokeDelayed(this, battleEnd, 0.2f);
    }

    private void InitDataManager()
    {
        battleDataMgr = MainDataManager.GetLeagueManager();
    }

    void battleEnd()
    {
        alive_myunit_cnt = battleDataMgr.H();
        int my_unit_cnt = battleDataMgr.I();
        alive_helper_cnt = battleDataMgr.J();

        // Each unit lost costs one grade from 4: with 3 units and 2 alive, grade = 4 - (3 - 2) =
        // 3; with all 3 alive it is 4.
        grade = 4 - (my_unit_cnt - alive_myunit_cnt);
        // When none of the player's units survive, any surviving helper sets the grade to 1; e.g.
        // 4 units all lost gives 0, raised to 1 if J() reported a helper.
        if (alive_myunit_cnt==0)
        {
            if (alive_helper_cnt > 0) grade = 1;
        }
        
        GameLog.Print("BATTLE END!! :" + battleDataMgr.gdc() + "  " + grade);
        // Runs before leagueBattleEnd, so the grade is on screen without waiting for the server
        // response.
        showResultGrade();

        leagueBattleEnd();
    }

    #region 전투 등급 

    public void showResultGrade()
    {
        A.ANB userData = MainDataManager.GetLeagueManager().gck();

        // Hides every grade label and replaces the _NAME_ placeholder in its dataT() text with the
        // user's name; only the chosen label is shown again below.
        for ( int i = 0; i < gradeObject.Length; i++ )
        {
            gradeObject[i].gameObject.SetActive(false);

            string t = gradeObject[i].text.dataT();

            t = t.Replace("_NAME_", userData.USER_NAME);
            gradeObject[i].text = t;
            GameLog.Print("text : "+gradeObject[i].text);
        }

        // grade - 1 turns the 1-based grade into an array index: grade 4 picks gradeObject[3] and
        // gradeSpr[3].
        UILabel grade = gradeObject[this.grade - 1];

        grade.gameObject.SetActive(true);

        GameObject sprGrade = gradeSpr[this.grade - 1];

        sprGrade.gameObject.SetActive(true);

    }

    #endregion



    void leagueBattleEnd()
    {
        long reg_seq = battleDataMgr.D();
        int opp_league_seq = BattleScript.instance.GetBattleTime();
        string roundResult = BattleScript.instance.getOppBattleResult();

        A.ANB me = MainDataManager.GetLeagueManager().gck();

        // The gpv() result picks both the call and its callback: true leads to
        // displayResultBuddyWin, false to displayResultStageWin.
        if (me.gpv())
        {
            battleDataMgr.E(reg_seq, grade, opp_league_seq, roundResult, displayResultBuddyWin);    // 서버 호출
        }
        else
        {

            battleDataMgr.B(reg_seq, grade, opp_league_seq, roundResult, displayResultStageWin);
        }
    }

    private void displayResultBuddyWin(A.HLB br)
    {

        MainDataManager.GetEquipCharManager().B(A.MEB.VBB.C);


        // false shows only the buddy reward layer.
        setLayer(false);
        setResultNumber(this.BuddyAPT, br.A_PT);

        // No streak step on this path: showOKButton adds its own 0.3 s, so the button appears
        // about 0.6 s after the response.
        Util.GameExtensions.InvokeDelayed(this, showOKButton, 0.3f);
    }

    private void displayResultStageWin(A.HLB br)
    {


        battleDataMgr.E(br.HISTORY_LEAGUE_SEQ, br.TARGET_HISTORY_LEAGUE_SEQ);

        
        MainDataManager.GetUserManager().B(A.PW.BW.C);

        MainDataManager.GetEquipCharManager().B(A.MEB.VBB.C);


        setLayer(true);

        // Kept for firstStep, which runs 0.3 s later and reads VICTORY_CNT, GOLD_BONUS and
        // GOLD_CONTINUE from it.
        this.battleResult = br;

        setResultNumber(Gold,  br.GOLD);
        setResultNumber(Badge, br.BADGE);

        Util.GameExtensions.InvokeDelayed(this , firstStep , 0.3f);
    }

    private void setContinueResult()
    {
        setResultNumber(this.ContinueVictoryLabel, battleResult.VICTORY_CNT);
        setContinueResult2();
    }



    private void setContinueResult2()
    {
        // Bonus and continue gold are summed, e.g. 100 + 50 spins the label to 150.
        setAddResultNumber(this.BonusGold, battleResult.GOLD_BONUS + battleResult.GOLD_CONTINUE);
    }



    /// <summary>
    /// With a NumberSpinner attached, restarts the label at 0 and spins it up to value; without
    /// one, writes the value with a plus sign, e.g. "+300".
    /// </summary>
    private void setResultNumber(UILabel label, int value)
    {
        NumberSpinner spinner = label.GetComponent<NumberSpinner>();

        if (spinner != null)
        {
            spinner.SetValueNow(0);
            spinner.BeInterpolatedTo(value);
        } else
        {
            label.text = "+" + value;
        }
    }
    
    /// <summary>
    /// Unlike setResultNumber, this does not reset to 0, so a spinner animates from whatever it
    /// currently shows.
    /// </summary>
    private void setAddResultNumber(UILabel label, int value)
    {
        NumberSpinner spinner = label.GetComponent<NumberSpinner>();

        if (spinner != null)
        {
            spinner.BeInterpolatedTo(value);
        } else
        {
            label.text = "+" + value;
        }
    }

    /// <summary>
    /// Called 0.3 s after the stage callback: reveals the streak layer, fills the streak and bonus
    /// numbers, then schedules the button.
    /// </summary>
    public void firstStep()
    {
        this.continueVictoryLayer.SetActive(true);
        setContinueResult();
        showOKButton();
    }

    private void showOKButton()
    {
        Util.GameExtensions.InvokeDelayed(this, delegate
        {
            this.btnLayer.SetActive(true);
        }, 0.3f);
    }

    public void ok()
    {
        WorldMap();
    }

    private void WorldMap()
    {
        string sceneName = "BATTLE";
        string ssid = MainDataManager.GetLeagueManager().gdn();

        if (ssid != null)
        {
            switch (ssid)
            {
                case "BATTLE_WORLDMAP_BUDDY":
                    sceneName = "WORLDMAP_BUDDY";
                    break;
            }
        }

        MainDataManager.GetLeagueManager().I(sceneName);
        MainDataManager.ChangeScene("LoadingScene");
    }

    private void setLayer(bool is_league)
    {
        GameLog.Print("is_league : " + is_league);
        // Each layer is optional and a null one is skipped; true shows the league and victory
        // layers and hides the buddy layer.
        if (RewardLeagueLayer != null)
        {
            RewardLeagueLayer.SetActive(is_league);
        }

        if (RewardBuddyLayer != null)
        {
            RewardBuddyLayer.SetActive(!is_league);
        }

        if (RewardVictoryLayer != null)
        {
            RewardVictoryLayer.SetActive(is_league);
        }
    }
}
