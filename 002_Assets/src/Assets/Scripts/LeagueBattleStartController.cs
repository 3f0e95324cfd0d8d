/*
 * Starts league, revenge, friend and arena battles from UI actions. Each entry point records the
 * battle type and the target. checkCondition then checks tickets against the search cost and, when
 * asked, the player's own shield before it calls a continuation. The chain goes through
 * setLeagueTarget or setArenaTarget, which hand the target to the league manager and request its
 * base camp and defence list. It ends in BattleStart or _battleStart, which change scene.
 * leagueTarget, is_free and isRealTime are shared across these asynchronous callbacks, so each
 * flow sets them before its chain starts.
 */
using UnityEngine;

using System.Collections.Generic;
using A;

public class LeagueBattleStartController : MonoBehaviour
{
    public string currentScene = "WORLDMAP";
    public SceneChangeEvent sceneManager;
    public UILabel searchCostLabel;
    public GameObject waitingPVPObject;
    private TryCountResult leagueTryCntInfo = new TryCountResult();
    public UILabel todayCountLabel;
    public UILabel leagueCoolTimeLabel;
    /// <summary>
    /// Set by checkCondition; when true, setLeagueTarget first sends a lock request for the target
    /// before loading it.
    /// </summary>
    private bool is_free;

    /// <summary>
    /// Cleared on every enable and set only by StartRealTimeBattle; BattleStart passes it on in the
    /// arena branch.
    /// </summary>
    private bool isRealTime = false;

	private ANB leagueTarget;
	// Use this for initialization
	void Start () {
        
	}

    void Update()
    {
    }

    void OnEnable()
    {
        isRealTime = false;
    }

    public void checkLeagueTryCnt()
    {
    }

    private void checkCondition(bool free, bool bCheckShield, MainViewController.confirmCallBack vcb, int search_cost = 0)
    {
        is_free = free;

        // A search_cost of 0 means the price is read from searchCostLabel when that label exists,
        // so label text "3" gives 3; Convert.ToInt32 throws on non-numeric text.
        int search_price = (search_cost == 0 && searchCostLabel != null) ? System.Convert.ToInt32(searchCostLabel.text) : search_cost;

        UserInfo user_info = MainDataManager.instance.getUserInfo();

        bool bShield = false;
        if (bCheckShield)
        {
            // Too few tickets shows a toast and returns, so the continuation never runs.
            if (user_info.L_TICKET < search_price)
            {
                MainViewController.ToastAlert(MR.B("약탈 입장 티켓이 부족합니다."));
                return;
            }

            if (string.IsNullOrEmpty(user_info.SHIELD_END_AT) == false)
            {
                System.DateTime dtEnd = System.DateTime.Parse(user_info.SHIELD_END_AT);
                System.DateTime dtCur = System.DateTime.Parse(user_info.CURRENT_AT);
                System.DateTime dtClient = System.DateTime.Now;
                // Remaining shield time is the server's end minus the server's now, less the
                // client time passed since CLIENT_CURRENT_AT. For example, 600 s left at sync with
                // 120 s passed locally gives 480 s, so the shield counts as active; exactly 0 also
                // counts.
                System.TimeSpan ts = (dtEnd - dtCur) - (dtClient - user_info.CLIENT_CURRENT_AT);
                if (ts.TotalSeconds >= 0)
                    bShield = true;
            }
        }
        else
        {
            if (user_info.L_TICKET < search_price)
            {
                MainViewController.ToastAlert(MR.B("아레나 입장 티켓이 부족합니다."));
                return;
            }
        }

        // With an active shield, a confirmation opens after 0.2 s, and the battle goes on only if
        // the user accepts.
        if (bShield)
        {
            GameUtil.GameUtilLogic.Invoke(this, delegate ()
                {
                    GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(
                        MR.B("현재 보호 중인 상태입니다.\n공격을 시작하면 보호가 풀려 다른 유저 역시 나를 공격할 수 있게 됩니다.\n계속 하시겠습니까?"),
                        delegate()
                        {
                            checkTryCount(true, search_price, vcb);
                        }
                    );
                }, 0.2f);
        }
        else if (bCheckShield)// 전투
        {
            // Shield-checked flows with no active shield still pass through checkTryCount's 0.2 s
            // delay; flows without the shield check call vcb at once.
            checkTryCount(true, search_price, vcb);
        }
        else
        {
            vcb();
        }
    }

    private void checkTryCount(bool is_wait, int search_cost, MainViewController.confirmCallBack vcb)
    {
        // With is_wait true, the method schedules itself with false after 0.2 s, so vcb runs
        // exactly once after that delay; no try count is read here.
        if (is_wait)
        {
            GameUtil.GameUtilLogic.Invoke(this, delegate()
                {
                    checkTryCount(false, search_cost, vcb);
                }, 0.2f);
            return;
        }

        vcb();
    }

    public void BTN_startRandom()
    {
        // When gkc reports true, the user must confirm first; both paths then set world_league and
        // run the shield-checked condition with findOpponent.
        if (MainDataManager.GetBattleManager().gkc() == true)
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(
                MR.B("스킬포인트를 투자할 수 있는 팀원이 있습니다.\n 그래도 입장하시겠습니까?"),
                delegate ()
                {
                    MainDataManager.instance.setBattleType(A.EU.BattleType.world_league);
                    checkCondition(false, true, findOpponent);
                });
        }
        else
        {
            MainDataManager.instance.setBattleType(A.EU.BattleType.world_league);
            checkCondition(false, true, findOpponent);
        }
    }

    private void findOpponent()
    {
        MainDataManager.GetLeagueManager().B(true, _findOpponent);
    }
    /// <summary>
    /// A non-empty MSG is shown as-is and ends the flow; USER_SEQ 0 means no opponent was found.
    /// Because checkCondition set is_free to false, setLeagueTarget skips the lock request.
    /// </summary>
    private void _findOpponent(ANB target)
    {
        if (string.IsNullOrEmpty(target.MSG) == false)
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(target.MSG);
            return;
        }

        leagueTarget = target;
        if (leagueTarget.USER_SEQ == 0)
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MR.B("적당한 상대를 찾지 못했습니다.\n잠시 후 다시 시도해주세요."));
        }
        else
        {
            MainDataManager.GetEquipCharManager().B(MEB.VBB.H);
            setLeagueTarget();
        }
    }

    public void attack(ANB target, int search_cost = 0)
    {
        leagueTarget = target;
        
        MainDataManager.instance.setBattleType(A.EU.BattleType.my_league);
        checkCondition(false, true, setLeagueTarget, search_cost);
    }

    public void attackFriend(ANB target)
    {
        leagueTarget = target;

        MainDataManager.instance.setBattleType(A.EU.BattleType.my_league);
        // Without the shield check, setLeagueTarget runs directly after the ticket check, with no
        // delay.
        checkCondition(false, false, setLeagueTarget);
    }

    public void revenge(ANB target, long battle_seq, int search_cost = 0)
    {
        leagueTarget = target;

        MainDataManager.GetLeagueManager().C(battle_seq);

        MainDataManager.instance.setBattleType(A.EU.BattleType.revenge_league);
        // The only flow that passes free as true, so setLeagueTarget sends a lock request for the
        // target first.
        checkCondition(true , true, setLeagueTarget, search_cost);
    }

    private void setLeagueTarget()
    {
        if (is_free == true)
        {
            // The flag is cleared before the lock request, so when a successful lock calls
            // setLeagueTarget again, that call takes the loading branch and does not lock a second
            // time.
            is_free = false;
            MainDataManager.GetLeagueManager().D(leagueTarget.USER_SEQ, _lockTargetUser);
        }
        else
        {
            // Hands the target's sequence, image URL and record to the league manager, then
            // requests its base camp; setBaseCamp ignores the camp it gets and asks for the
            // defence list.
            MainDataManager.GetLeagueManager().B(leagueTarget.USER_SEQ);

            MainDataManager.GetLeagueManager().B(leagueTarget.IMG_URL);

            MainDataManager.GetLeagueManager().B(leagueTarget);

            MainDataManager.GetUnionSkillManager().RequestBaseCamp(leagueTarget.USER_SEQ, setBaseCamp);
        }
    }

    private void _lockTargetUser(VLB result)
    {
        // On failure, known RESULT_CODE values map to specific alerts, and any other code gets a
        // general one.
        if (result.RESULT == true)// 전투시작
        {
            MainDataManager.GetEquipCharManager().B(MEB.VBB.H);

            setLeagueTarget();
        }
        else if (result.RESULT_CODE == "E_BATTLE_LOGIN_USER")
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MR.B("접속 중인 유저입니다."));
        else if (result.RESULT_CODE == "E_BATTLE_LOCKED_USER")
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MR.B("이미 전투 중인 유저입니다."));
        else if (result.RESULT_CODE == "E_BATTLE_TUTORIAL_DOING_USER")
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MR.B("튜토리얼 진행 중인 유저입니다."));
        else if (result.RESULT_CODE == "E_BATTLE_SHIELD")
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MR.B("보호 상태인 유저입니다."));
        else
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MR.B("전투 준비 중 문제가 발생했습니다."));
    }

    
    private void setBaseCamp(UserBaseCamp ubc)
    {
        MainDataManager.GetLeagueManager().B(leagueTarget.USER_SEQ, new EU.LS(BattleStart));
    }

	private void BattleStart(List<UnitInfo> defenceList)
	{
        // The battle type stored in the league manager picks the path: arena sends one more
        // request carrying isRealTime and waits for _battleStart, while every other type changes
        // scene here.
        A.EU.BattleType battleType = MainDataManager.GetLeagueManager().B();

        GameLog.Print(battleType.ToString());

	    if (battleType == A.EU.BattleType.arena_league)
        {
            MainDataManager.GetLeagueManager().D(isRealTime);
            MainDataManager.GetLeagueManager().B(leagueTarget.USER_SEQ, "ARENA", new EU.MS(_battleStart));
        }
	    else
        {
            if (battleType == A.EU.BattleType.revenge_league)
                MainDataManager.GetLeagueManager().gdu();

            MainDataManager.GetLeagueManager().C((global::UnitInfo)null);
                
            // 팝업이 은근 에러 발생 여부 있음 그렇기에 팝업을 종료 시키고 씬을 이동 시키자.
            if (GameObject.Find("Popup_LeagueInfo") != null)
            {
                if (GameObject.Find("Popup_LeagueInfo").GetComponent<PopupLeagueInfoController>() != null)
                {
                    GameObject.Find("Popup_LeagueInfo").GetComponent<PopupLeagueInfoController>().closeStageInfoPopup();
                }
            }

            sceneManager.ChangeScene(currentScene);
            MainDataManager.GetLeagueManager().I("LEAGUE1");
        }
	}
    private void _battleStart(VLB ret)
    {
        // The waiting object is hidden whatever the result; on success RESULT_CODE goes to the
        // league manager before the scene change, and on failure RESULT_MSG is toasted.
        waitingPVPObject.SetActive(false);
        if (ret.RESULT == true)
        {
            MainDataManager.GetLeagueManager().K(ret.RESULT_CODE);

            MainDataManager.GetLeagueManager().C((global::UnitInfo)null);

            sceneManager.ChangeScene(currentScene);
            MainDataManager.GetLeagueManager().I("LEAGUE1");
        }
        else
            MainViewController.ToastAlert(ret.RESULT_MSG);
    }

    public void BTN_startArena()
    {
        // Like BTN_startRandom, a true gkc needs confirmation; the arena availability check then
        // continues in cbCheckArenaActive.
        if (MainDataManager.GetBattleManager().gkc() == true)
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(
                MR.B("스킬포인트를 투자할 수 있는 팀원이 있습니다.\n 그래도 입장하시겠습니까?"),
                delegate ()
                {
                    MainDataManager.GetLeagueManager().B(new EU.MS(cbCheckArenaActive));
                });
        }
        else
            MainDataManager.GetLeagueManager().B(new EU.MS(cbCheckArenaActive));
    }

    private void cbCheckArenaActive(VLB result)
    {
        if (result.RESULT == true)
        {
            // On success, sets the arena type, stores BATTLE_STAGE as 1 and, after the ticket
            // check, shows the waiting object; the opponent search starts separately through
            // findArenaOpponent.
            MainDataManager.instance.setBattleType(A.EU.BattleType.arena_league);
            GameCore.PlayerPrefsUtil.SetInt("BATTLE_STAGE", 1, false);
            checkCondition(false, false, waitingPVP);
        }
        else if(result.ALERT == true)
        {
            string msg = string.Empty;

            if (result.RESULT_CODE == "E_BATTLE_ARENA_CHECK_TIME")
                msg = "점검 시간 동안 아레나 대전 입장이 제한됩니다.\n불편을 드려 죄송합니다.";
            else if(result.RESULT_CODE == "E_BATTLE_ARENA_INFO")
                msg ="아레나 정보 조회 중 오류가 발생했습니다.";
            else if (result.RESULT_CODE == "E_BATTLE_ARENA_RAKNING_INIT")
                msg = "랭킹 초기화 작업 중으로 아레나 전투가 불가능합니다.";

            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MR.B(msg));
        }
        else
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MR.B("아레나 전투 대전 진행 중 오류가 발생했습니다."));
    }

    private void waitingPVP()
    {
        waitingPVPObject.SetActive(true);
    }
    public void findArenaOpponent()
    {
        MainDataManager.GetLeagueManager().B(new EU.QS(_findArenaOpponent));
    }
    private void _findArenaOpponent(ANB target)
    {
        // Same checks as _findOpponent, but every failure also hides the waiting object, and
        // success goes to setArenaTarget without any lock step.
        if (string.IsNullOrEmpty(target.MSG) == false)
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(target.MSG);
            waitingPVPObject.SetActive(false);
            return;
        }

        leagueTarget = target;
        if (leagueTarget.USER_SEQ == 0)
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MR.B("적당한 상대를 찾지 못했습니다.\n잠시 후 다시 시도해주세요."));
            waitingPVPObject.SetActive(false);
        }
        else
        {
            setArenaTarget();
        }
    }

    private void setArenaTarget()
    {
        // Same hand-off as the loading branch of setLeagueTarget, with no is_free handling.
        MainDataManager.GetLeagueManager().B(leagueTarget.USER_SEQ);

        MainDataManager.GetLeagueManager().B(leagueTarget.IMG_URL);

        MainDataManager.GetLeagueManager().B(leagueTarget);

        MainDataManager.GetUnionSkillManager().RequestBaseCamp(leagueTarget.USER_SEQ, setBaseCamp);
    }


    public void StartRealTimeBattle(ANB targetInfo)
    {
        // Skips checkCondition, so no ticket or shield check; isRealTime stays true until the next
        // OnEnable.
        this.isRealTime = true;

        this.leagueTarget = targetInfo;

        setArenaTarget();
    }

    private void setCooltime(bool is_force)
    {
        // Does nothing when MAX_TRY_CNT is zero or less, or when there is no label and is_force is
        // false.
        if (leagueTryCntInfo.MAX_TRY_CNT <= 0)
            return;

        if (is_force == false && leagueCoolTimeLabel == null)
            return;

        System.DateTime end_time = GameUtil.GameUtilLogic.ConvertDateTime(leagueTryCntInfo.COOLTIME_RESET_AT).ToLocalTime();
        System.TimeSpan time = end_time - System.DateTime.Now;

        // While COOLTIME_RESET_DIFF is positive and time remains, the label shows Minutes and
        // Seconds only, so 1 h 5 min 7 s left shows 05:07; otherwise it shows the ready text.
        if (leagueTryCntInfo.COOLTIME_RESET_DIFF > 0)
        {
            if (time.TotalSeconds > 0)
            {
                if (leagueCoolTimeLabel != null)
                {
                    string curTime = string.Format("{0:D2}:{1:D2}", time.Minutes, time.Seconds);
                    leagueCoolTimeLabel.text = curTime;
                }
                return;
            }
        }

        if (leagueCoolTimeLabel != null)
            leagueCoolTimeLabel.text = MR.B("입장가능");
        
    }
}
