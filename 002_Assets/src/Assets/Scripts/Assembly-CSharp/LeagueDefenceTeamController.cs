/*
 * Shows a league opponent's defence team, rewards, base camp and a ten-second countdown, then
 * starts or cancels the league battle. Button handlers set flags, and Update acts on them on the
 * next frame by sending requests to the league manager. The callbacks setLeagueTarget,
 * _loadTarget, showDefenceTeam, setReward and setBaseCamp fill the popup. setTarget stores the
 * opponent on the league manager and then triggers every load. _startBattle and cancelLeague later
 * take the user from gck(). isSendCloseObj lets the next cancelLeague call return once without
 * sending its request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using A;
using Util;

public class LeagueDefenceTeamController : MonoBehaviour
{

    public GameObject slotGrid;
    public GameObject memberSlot;
    public MemberSlotController[] defenceMembers;
    public UILabel userName;
    public UILabel honor;
    public UITexture userImage;
    public UILabel rewardHonor;
    public UILabel rewardGold;
    public UILabel rewardTicket;
    public UILabel leagueGoldCostLabel;
    public UILabel battleStartTimer;
    public UISprite groundSprite;
    public UILabel targetBaseCampName;//대본영 이름 표시
    public UILabel targetBaseCampLV;//대본영 레벨 표시
    public GameObject closeObj;
    public GameObject nextBtnLayer;
    public GameObject SceneManager;
    public GameObject teamBtnLayer;
    public GameObject noticeTeamBtnLayer;

    /// <summary>
    /// Both managers are assigned in OnEnable, so they are set before Update or any button handler
    /// on this component runs.
    /// </summary>
    private EU battleDataMgr;
    private MEB userInfoDataMgr;

    /// <summary>
    /// Set by setFindOpponent and cleared by Update before it calls findOpponent, so one press
    /// sends one search.
    /// </summary>
    private bool loadDefenceInfo;
    /// <summary>
    /// Set by setSelectedOpponent and cleared by Update before it calls loadTarget.
    /// </summary>
    private bool selectedTarget;
    /// <summary>
    /// Set before a closing alert in _loadTarget and after a battle starts in __startBattle;
    /// cancelLeague clears it and skips its request that one time.
    /// </summary>
    private bool isSendCloseObj;
    /// <summary>
    /// While false, countDownBattleStart leaves the label unchanged; findOpponent clears it during
    /// a search and setLeagueTarget sets it again.
    /// </summary>
    private bool countdown = true;

    /// <summary>
    /// Minimum gold that checkCost requires before it starts a search.
    /// </summary>
    private int battleCost = 100;//전투비용

    private List<MemberSlotController> mcList;

    /// <summary>
    /// True for a search started by setFindOpponent and false for a chosen attack; it decides the
    /// next button and is passed to the request in cancelLeague.
    /// </summary>
    private bool isRandomAttack;

    private void OnEnable()
    {
        battleDataMgr = MainDataManager.GetLeagueManager();
        userInfoDataMgr = MainDataManager.GetEquipCharManager();
    }

    /// <summary>
    /// Clearing each flag before its call keeps a single press from sending the same request on
    /// later frames.
    /// </summary>
    void Update()
    {
        if (loadDefenceInfo)
        {
            loadDefenceInfo = false;
            findOpponent();
        }
        if (selectedTarget)
        {
            selectedTarget = false;
            loadTarget();
        }
    }

    //리그 상대 방어팀 로드
    private void loadDefenceTeam()
    {
        // The same key is used for all three requests, so the defence team, reward and base camp
        // refer to one opponent.
        long battleKey = battleDataMgr.D();
        battleDataMgr.B(battleKey, new EU.LS(showDefenceTeam));
        // Only arena_league uses the D overload for the reward request, and every other battle
        // type uses B; both deliver the result to setReward.
        if (battleDataMgr.B() != EU.BattleType.arena_league)
        {
            battleDataMgr.B(battleKey, new EU.NS(setReward));
        }
        else
        {
            battleDataMgr.D(battleKey, new EU.NS(setReward));
        }
        MainDataManager.GetUnionSkillManager().RequestBaseCamp(battleKey, setBaseCamp);
    }

    //찾기 버튼
    public void setFindOpponent()
    {
        MainDataManager.instance.setBattleType(A.EU.BattleType.world_league);
        loadDefenceInfo = true;
        isRandomAttack = true;
        setNextButton();
    }


    public bool getRandomAttack()
    {
        return isRandomAttack;
    }

    //다음 버튼
    private void setNextButton()
    {
        nextBtnLayer.SetActive(isRandomAttack);
    }

    private void findOpponent()
    {
        // Freezes the timer until setLeagueTarget restores countdown along with the new target.
        countdown = false;
        battleDataMgr.B(false, new EU.QS(setLeagueTarget));
    }

    //선택 버튼
    private void loadTarget()
    {
        battleDataMgr.B(battleDataMgr.D(), new EU.MS(_loadTarget));
    }

    //선택 버튼
    private void _loadTarget(VLB result)
    {
        // On success the league manager's gck() result becomes the target through setLeagueTarget.
        if (result.RESULT)
        {
            ANB target = battleDataMgr.gck();
            setLeagueTarget(target);
        }
        else
        {
            // The two named codes set isSendCloseObj before alerting, so the next cancelLeague
            // returns early; any other failure leaves it clear and cancelLeague sends its request.
            if (result.RESULT_CODE == "E_BATTLE_LOGIN_USER")
            {
                isSendCloseObj = true;
                GameObject.Find("00_Common").GetComponent<MainViewController>().alert(A.MR.B("접속 중인 유저입니다."), closePopup);
            }
            else if (result.RESULT_CODE == "E_BATTLE_LOCKED_USER")
            {
                isSendCloseObj = true;
                GameObject.Find("00_Common").GetComponent<MainViewController>().alert(A.MR.B("이미 전투 중인 유저입니다."), closePopup);
            }
            else
            {
                GameObject.Find("00_Common").GetComponent<MainViewController>().alert(A.MR.B("전투 비용 지불 중 문제가 발생했습니다."), closePopup);
            }
        }
    }

    /// <summary>
    /// Revenge path: it sets revenge_league, shows only the notice buttons, hides the next button
    /// and then shares setTarget with setLeagueTarget.
    /// </summary>
    public void setNoticeLeagueTarget(ANB target)
    {
        Debug.Log("SET NOTICE LEAGUE TARGET ");
        MainDataManager.instance.setBattleType(A.EU.BattleType.revenge_league);
        noticeTeamBtnLayer.SetActive(true);
        teamBtnLayer.SetActive(false);
        nextBtnLayer.SetActive(false);
        setTarget(target);
    }

    //리그 상대 리스트 로드 후 리그 상대 출현
    public void setLeagueTarget(ANB target)
    {
        Debug.Log("SET LEAGUE TARGET ");
        countdown = true;
        noticeTeamBtnLayer.SetActive(false);
        teamBtnLayer.SetActive(true);

        // The next button is shown only when the current battle type is world_league.
        if (MainDataManager.GetLeagueManager().B() == A.EU.BattleType.world_league)
        {
            nextBtnLayer.SetActive(true);
        }
        else
        {
            nextBtnLayer.SetActive(false);
        }
        MainDataManager.GetEquipCharManager().setOpenType(MEB.OpenUserType.Enemy_League);
        setTarget(target);
    }

    /// <summary>
    /// The opponent is stored on the league manager before loadDefenceTeam sends its requests, and
    /// the timer restarts from 10 last.
    /// </summary>
    private void setTarget(ANB target)
    {
        battleDataMgr.B(target.USER_SEQ);//상대 키 세팅
        battleDataMgr.B(target.IMG_URL);
        battleDataMgr.B(target); //유저정보 세팅
        loadDefenceTeam();
        userInfoDataMgr.setOpenType(MEB.OpenUserType.Enemy);
        setTargetUser(target);
        initTimer("10");
    }

    //타이머
    private void initTimer(string startTime)
    {
        // Cancelling first keeps repeated targeting from stacking timers; the new one ticks every
        // second after a one-second delay, so "10" reaches "0" after ten ticks.
        CancelInvoke("countDownBattleStart");
        InvokeRepeating("countDownBattleStart", 1, 1);
        battleStartTimer.text = startTime;
    }

    //타이머
    void countDownBattleStart()
    {
        // The label text is the counter itself; once it reads 0, ticks do nothing until initTimer
        // resets it.
        if (Convert.ToInt32(battleStartTimer.text) == 0)
        {
            return;
        }

        if (countdown)
        {
            battleStartTimer.text = (Convert.ToInt32(battleStartTimer.text) - 1).ToString();
        }
    }

    //공격 버튼
    public void setSelectedOpponent()
    {
        MainDataManager.instance.setBattleType(A.EU.BattleType.my_league);
        isRandomAttack = false;
        setNextButton();
        selectedTarget = true;
    }

    //슬롯 초기화
    private void initSlot()
    {
        // Rebuilds four slots at x = -295 + (i - 1) * 190, which gives -295, -105, 85 and 275,
        // with checkboxes removed and labels "1" to "4".
        GameExtensions.DestroyChildren(slotGrid);
        mcList = new List<MemberSlotController>();
        for (int i = 1; i <= 4; i++)
        {
            GameObject mObj = (GameObject)Instantiate(memberSlot);
            mObj.transform.parent = slotGrid.transform;
            mObj.transform.localScale = new Vector3(1, 1, 1);
            mObj.transform.localPosition = new Vector3(-295 + ((i - 1) * 190), 0, 0);
            mObj.gameObject.name = "Unit_Slot_" + i;

            MemberSlotController mCtl = mObj.GetComponent<MemberSlotController>();
            Destroy(mObj.GetComponent<UICheckbox>());
            mCtl.setPositionLabel(i + "");
            mcList.Add(mCtl);
        }
    }

    private void gridReposition()
    {
        slotGrid.GetComponent<UIGrid>().Reposition();
    }

    private void closePopup()
    {
        closeObj.SendMessage("Send", null, SendMessageOptions.DontRequireReceiver);
    }

    //배치된 유닛 로드하여 슬롯에 세팅
    public void showDefenceTeam(List<UnitInfo> defenceList)
    {
        // The slots are rebuilt even for an empty list; in that case they stay as instantiated,
        // and the alert's close action runs closePopup.
        initSlot();

        if (defenceList.Count == 0)
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(A.MR.B("상대 팀이 배치되지 않았습니다."), closePopup);
            return;
        }

        //유닛을 배치 위치에 맞게 정렬
        Dictionary<string, UnitInfo> map = new Dictionary<string, UnitInfo>();
        // Keyed by the text of POSITION: with duplicate positions the last unit wins, and
        // positions outside 1–4 are never read.
        foreach (UnitInfo info in defenceList)
        {
            map[info.POSITION + ""] = info;
        }

        // Every position from 1 to 4 gets either the unit's slot or a blank one, at
        // mcList[position - 1].
        for (int position = 1; position <= 4; position++)
        {
            int positionKey = position;
            if (!map.ContainsKey(positionKey + ""))
            {
                makeBlankMemberSlot(position);
            }
            else
            {
                UnitInfo unit = map[positionKey + ""];
                makeMemberSlot(unit, position);
            }
        }
    }

    //유닛이 있으면 슬롯에 타입, 이름
    private void makeMemberSlot(UnitInfo unit, int idx)
    {
        MemberSlotController myCtl = mcList[idx - 1];
        myCtl.setUnit(unit);
        myCtl.setButtonInfo(gameObject.transform, false);
        myCtl.setUnitInfo();
        myCtl.setDefenceUnit();
    }

    //유닛이 없으면 슬롯은 아무 표시없이
    private void makeBlankMemberSlot(int slotIndex)
    {
        // A blank slot has a null unit and is disabled, but it still gets button info like a
        // filled slot.
        MemberSlotController myCtl = mcList[slotIndex - 1];
        myCtl.setUnit(null);
        myCtl.setEnableSlot(false);
        myCtl.setButtonInfo(gameObject.transform, false);
    }

    //상대 유저 정보
    public void setTargetUser(ANB user)
    {
        userName.text = user.USER_NAME;
        honor.text = user.HONOR + "";
        FQ.B(userImage, user.IMG_URL, true);
    }

    //보상
    public void setReward(FLB br)
    {
        rewardGold.text = br.GOLD + "";
        rewardTicket.text = br.BADGE + "";
        rewardHonor.text = br.HONOR + "";
        leagueGoldCostLabel.text = br.LEAGUE_COST + "";
    }

    //상대 대본영 정보
    public void setBaseCamp(A.UserBaseCamp userBaseCamp)
    {
        LMB baseCampInfo = MainDataManager.GetBaseCampDataMng().GetBaseCampVO(userBaseCamp.BASE_CAMP_IDX);
        // When no base camp entry matches BASE_CAMP_IDX, the sprite and name are set to empty,
        // while the level is still shown.
        groundSprite.spriteName = baseCampInfo != null ? baseCampInfo.SPRITE_NAME : "";
        targetBaseCampName.text = baseCampInfo != null ? baseCampInfo.NAME : "";
        targetBaseCampLV.text = userBaseCamp.LEVEL + "";
    }

    //리그 찾기 전 코스트가 있는지 체크
    public void checkCost()
    {
        int myGold = MainDataManager.GetEquipCharManager().gmp().GOLD;
        // Example: with 80 gold against a cost of 100, only the toast appears and no search is
        // sent.
        if (myGold < battleCost)
        {
            MainViewController.ToastAlert(A.MR.B("검색 비용이 부족합니다."));
            return;
        }
        // Unlike setFindOpponent, this calls findOpponent at once and leaves the battle type and
        // isRandomAttack unchanged.
        findOpponent();
    }

    private void BattleStart()
    {
        // Stops the countdown so the label no longer changes once a start is attempted.
        CancelInvoke("countDownBattleStart");

        A.UserInfo ur = MainDataManager.GetEquipCharManager().gmp();

        if (!string.IsNullOrEmpty(ur.SHIELD_END_AT))
        {

            // DateTime.Parse throws FormatException if either stored time is not valid date text.
            DateTime endShieldTime = DateTime.Parse(ur.SHIELD_END_AT);
            DateTime serverCurTime = DateTime.Parse(ur.CURRENT_AT);
            System.DateTime localCurTime = System.DateTime.Now;
            // Remaining shield seconds on the server clock: shield end minus the last server time,
            // less the local time elapsed since CLIENT_CURRENT_AT. Example: a shield ending 600 s
            // after the server time, with 300 s passed locally, leaves 300, so the confirm
            // appears.
            double timeDiff = (endShieldTime - serverCurTime - (localCurTime - ur.CLIENT_CURRENT_AT)).TotalSeconds;

            if (timeDiff < 0)
            {
                _startBattle();
            }
            else
            {
                GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(A.MR.B("현재 보호 중인 상태입니다.\n공격을 시작하면 보호가 풀려 다른 유저 역시 나를 공격할 수 있게 됩니다. 계속 하시겠습니까?"), _startBattle, closePopup);
            }

        }
        else
        {
            _startBattle();
        }
    }

    private void _startBattle()
    {
        A.UserInfo ur = userInfoDataMgr.gmp();

        // Only a ticket count of exactly zero blocks the start.
        if (ur.L_TICKET == 0)
        {
            MainViewController.ToastAlert(A.MR.B("리그 입장 티켓이 부족합니다."));
            return;
        }

        ANB leagueUser = MainDataManager.GetLeagueManager().gck();
        MainDataManager.GetLeagueManager().B(leagueUser.USER_SEQ, "LEAGUE", new EU.MS(__startBattle));
    }

    public void __startBattle(VLB result)
    {
        // On failure the server's RESULT_MSG is shown, and the alert's close action runs
        // closePopup.
        if (!result.RESULT)
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(result.RESULT_MSG, closePopup);
            return;
        }
        A.EU.BattleType bt = MainDataManager.GetLeagueManager().B();
        Debug.Log(bt);
        // Only revenge_league gets the extra gdu() call before the scene change.
        switch (bt)
        {
            case EU.BattleType.revenge_league:
                MainDataManager.GetLeagueManager().gdu();
                break;
        }

        MainDataManager.GetLeagueManager().C((global::UnitInfo)null);

        // Setting the flag before closePopup makes the next cancelLeague return without sending a
        // request for a battle that has already begun.
        isSendCloseObj = true;
        closePopup();
        SceneManager.SendMessage("ChangeScene");
    }

    public void cancelLeague()
    {
        CancelInvoke("countDownBattleStart");
        if (isSendCloseObj)
        {
            isSendCloseObj = false;
            return;
        }
        ANB user = MainDataManager.GetLeagueManager().gck();
        // With no stored opponent, nothing is sent.
        if (user != null)
        {
            MainDataManager.GetLeagueManager().B(user.USER_SEQ, isRandomAttack);
        }
    }
}
