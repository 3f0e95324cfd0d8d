using UnityEngine;

using System.Collections.Generic;
using Stage;
using A;

public class LeagueBattleStartController : MonoBehaviour
{
    public string currentScene = "WORLDMAP";
    public SceneChangeEvent sceneManager;
    public UILabel searchCostLabel;
    public GameObject waitingPVPObject;
    private LeagueTryInfo leagueTryCntInfo = new LeagueTryInfo();
    public UILabel todayCountLabel;
    public UILabel leagueCoolTimeLabel;
    private bool is_free;

    private bool isRealTime = false;

	private LeagueTargetInfo leagueTarget;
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

        int search_price = (search_cost == 0 && searchCostLabel != null) ? System.Convert.ToInt32(searchCostLabel.text) : search_cost;

        UserInfo user_info = MainDataManager.instance.getUserInfo();

        bool bShield = false;
        if (bCheckShield)
        {
            if (user_info.L_TICKET < search_price)
            {
                MainViewController.ToastAlert(GameData.Tools.L("약탈 입장 티켓이 부족합니다."));
                return;
            }

            if (string.IsNullOrEmpty(user_info.SHIELD_END_AT) == false)
            {
                System.DateTime dtEnd = System.DateTime.Parse(user_info.SHIELD_END_AT);
                System.DateTime dtCur = System.DateTime.Parse(user_info.CURRENT_AT);
                System.DateTime dtClient = System.DateTime.Now;
                System.TimeSpan ts = (dtEnd - dtCur) - (dtClient - user_info.CLIENT_CURRENT_AT);
                if (ts.TotalSeconds >= 0)
                    bShield = true;
            }
        }
        else
        {
            if (user_info.L_TICKET < search_price)
            {
                MainViewController.ToastAlert(GameData.Tools.L("아레나 입장 티켓이 부족합니다."));
                return;
            }
        }

        if (bShield)
        {
            GameUtil.GameUtilLogic.Invoke(this, delegate ()
                {
                    GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(
                        GameData.Tools.L("현재 보호 중인 상태입니다.\n공격을 시작하면 보호가 풀려 다른 유저 역시 나를 공격할 수 있게 됩니다.\n계속 하시겠습니까?"),
                        delegate()
                        {
                            checkTryCount(true, search_price, vcb);
                        }
                    );
                }, 0.2f);
        }
        else if (bCheckShield)// 전투
        {
            checkTryCount(true, search_price, vcb);
        }
        else
        {
            vcb();
        }
    }

    private void checkTryCount(bool is_wait, int search_cost, MainViewController.confirmCallBack vcb)
    {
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
        if (MainDataManager.getUnitInstance().needCheckSkillPointUser() == true)
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(
                GameData.Tools.L("스킬포인트를 투자할 수 있는 팀원이 있습니다.\n 그래도 입장하시겠습니까?"),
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
        MainDataManager.getBattleInstance().findOpponent(true, _findOpponent);
    }
    private void _findOpponent(LeagueTargetInfo target)
    {
        if (string.IsNullOrEmpty(target.MSG) == false)
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(target.MSG);
            return;
        }

        leagueTarget = target;
        if (leagueTarget.USER_SEQ == 0)
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(GameData.Tools.L("적당한 상대를 찾지 못했습니다.\n잠시 후 다시 시도해주세요."));
        }
        else
        {
            MainDataManager.instance.checkPVPKey(PVPKeyData.STEP.USE);
            MainDataManager.instance.checkPVPKey(PVPKeyData.STEP.REQUEST);
            setLeagueTarget();
        }
    }

    public void attack(LeagueTargetInfo target, int search_cost = 0)
    {
        leagueTarget = target;
        
        MainDataManager.instance.setBattleType(A.EU.BattleType.my_league);
        checkCondition(false, true, setLeagueTarget, search_cost);
    }

    public void attackFriend(LeagueTargetInfo target)
    {
        leagueTarget = target;

        MainDataManager.instance.setBattleType(A.EU.BattleType.my_league);
        checkCondition(false, false, setLeagueTarget);
    }

    public void revenge(LeagueTargetInfo target, long battle_seq, int search_cost = 0)
    {
        leagueTarget = target;

        MainDataManager.getBattleInstance().setBattleSeq(battle_seq);

        MainDataManager.instance.setBattleType(A.EU.BattleType.revenge_league);
        checkCondition(true , true, setLeagueTarget, search_cost);
    }

    private void setLeagueTarget()
    {
        if (is_free == true)
        {
            is_free = false;
            MainDataManager.getBattleInstance().lockTargetUser(leagueTarget.USER_SEQ, _lockTargetUser);
        }
        else
        {
            MainDataManager.getBattleInstance().setLeagueTargetUserSeq(leagueTarget.USER_SEQ);

            MainDataManager.getBattleInstance().setLeagueTargetImgUrl(leagueTarget.IMG_URL);

            MainDataManager.getBattleInstance().setLeagueTargetInfo(leagueTarget);

            MainDataManager.instance.getOtherBaseCamp(leagueTarget.USER_SEQ, setBaseCamp);
        }
    }

    private void _lockTargetUser(DefaultResponse result)
    {
        if (result.RESULT == true)// 전투시작
        {
            MainDataManager.instance.checkPVPKey(PVPKeyData.STEP.USE);
            MainDataManager.instance.checkPVPKey(PVPKeyData.STEP.REQUEST);

            setLeagueTarget();
        }
        else if (result.RESULT_CODE == "E_BATTLE_LOGIN_USER")
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(GameData.Tools.L("접속 중인 유저입니다."));
        else if (result.RESULT_CODE == "E_BATTLE_LOCKED_USER")
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(GameData.Tools.L("이미 전투 중인 유저입니다."));
        else if (result.RESULT_CODE == "E_BATTLE_TUTORIAL_DOING_USER")
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(GameData.Tools.L("튜토리얼 진행 중인 유저입니다."));
        else if (result.RESULT_CODE == "E_BATTLE_SHIELD")
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(GameData.Tools.L("보호 상태인 유저입니다."));
        else
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(GameData.Tools.L("전투 준비 중 문제가 발생했습니다."));
    }

    
    private void setBaseCamp(UserBaseCamp ubc)
    {
        MainDataManager.getBattleInstance().requestUserAllStageUpgrade(leagueTarget.USER_SEQ, BattleStart);
    }

	private void BattleStart(List<UnitInfo> defenceList)
	{
        A.EU.BattleType battleType = MainDataManager.GetLeagueManager().B();

        GameData.Uty.TODebugBreak(battleType);

	    if (battleType == A.EU.BattleType.arena_league)
        {
            MainDataManager.getBattleInstance().setIsRealTimeBattle(isRealTime);
            MainDataManager.getBattleInstance().usePVPKey(leagueTarget.USER_SEQ, "ARENA", _battleStart);
        }
	    else
        {
            if (battleType == A.EU.BattleType.revenge_league)
                MainDataManager.getBattleInstance().deleteRevengeBattleSeq();

            MainDataManager.getBattleInstance().setLeagueDefenceList(null);
                
            // 팝업이 은근 에러 발생 여부 있음 그렇기에 팝업을 종료 시키고 씬을 이동 시키자.
            if (GameObject.Find("Popup_LeagueInfo") != null)
            {
                if (GameObject.Find("Popup_LeagueInfo").GetComponent<PopupLeagueInfoController>() != null)
                {
                    GameObject.Find("Popup_LeagueInfo").GetComponent<PopupLeagueInfoController>().closeStageInfoPopup();
                }
            }

            sceneManager.ChangeScene(currentScene);
            MainDataManager.getSceneInstance().setSceneStatus(Protocol.SCENE_STATUS.LEAGUE1);
        }
	}
    private void _battleStart(DefaultResponse ret)
    {
        waitingPVPObject.SetActive(false);
        if (ret.RESULT == true)
        {
            MainDataManager.getBattleInstance().setBattleResultCode(ret.RESULT_CODE);

            MainDataManager.getBattleInstance().setLeagueDefenceList(null);

            sceneManager.ChangeScene(currentScene);
            MainDataManager.getSceneInstance().setSceneStatus(Protocol.SCENE_STATUS.LEAGUE1);
        }
        else
            MainViewController.ToastAlert(ret.RESULT_MSG);
    }

    public void BTN_startArena()
    {
        if (MainDataManager.getUnitInstance().needCheckSkillPointUser() == true)
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(
                GameData.Tools.L("스킬포인트를 투자할 수 있는 팀원이 있습니다.\n 그래도 입장하시겠습니까?"),
                delegate ()
                {
                    MainDataManager.getBattleInstance().readyArenaBattle(cbCheckArenaActive);
                });
        }
        else
            MainDataManager.getBattleInstance().readyArenaBattle(cbCheckArenaActive);
    }

    private void cbCheckArenaActive(DefaultResponse result)
    {
        if (result.RESULT == true)
        {
            MainDataManager.instance.setBattleType(A.EU.BattleType.arena_league);
            StatDataManager.setStatData("BATTLE_STAGE", 1, false);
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

            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(GameData.Tools.L(msg));
        }
        else
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(GameData.Tools.L("아레나 전투 대전 진행 중 오류가 발생했습니다."));
    }

    private void waitingPVP()
    {
        waitingPVPObject.SetActive(true);
    }
    public void findArenaOpponent()
    {
        MainDataManager.getBattleInstance().findOpponent(_findArenaOpponent);
    }
    private void _findArenaOpponent(LeagueTargetInfo target)
    {
        if (string.IsNullOrEmpty(target.MSG) == false)
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(target.MSG);
            return;
        }

        leagueTarget = target;
        if (leagueTarget.USER_SEQ == 0)
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(GameData.Tools.L("적당한 상대를 찾지 못했습니다.\n잠시 후 다시 시도해주세요."));
            waitingPVPObject.SetActive(false);
        }
        else
        {
            setArenaTarget();
        }
    }

    private void setArenaTarget()
    {
        MainDataManager.getBattleInstance().setLeagueTargetUserSeq(leagueTarget.USER_SEQ);

        MainDataManager.getBattleInstance().setLeagueTargetImgUrl(leagueTarget.IMG_URL);

        MainDataManager.getBattleInstance().setLeagueTargetInfo(leagueTarget);

        MainDataManager.instance.getOtherBaseCamp(leagueTarget.USER_SEQ, setBaseCamp);
    }


    public void StartRealTimeBattle(LeagueTargetInfo targetInfo)
    {
        this.isRealTime = true;

        this.leagueTarget = targetInfo;

        setArenaTarget();
    }

    private void setCooltime(bool is_force)
    {
        if (leagueTryCntInfo.MAX_TRY_CNT <= 0)
            return;

        if (is_force == false && leagueCoolTimeLabel == null)
            return;

        System.DateTime end_time = GameUtil.GameUtilLogic.ConvertDateTime(leagueTryCntInfo.COOLTIME_RESET_AT).ToLocalTime();
        System.TimeSpan time = end_time - System.DateTime.Now;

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
            leagueCoolTimeLabel.text = GameData.Tools.L("입장가능");
        
    }
}
