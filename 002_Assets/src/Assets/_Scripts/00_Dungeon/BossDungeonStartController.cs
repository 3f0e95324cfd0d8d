/*
 * Drives the boss dungeon entry screen: it picks a boss stage from the current boss theme, fills
 * in the stage, boss, reward, cost, try-count and cooldown widgets, and gates the start buttons.
 * OnEnable rebuilds the view each time the screen is shown; Update refreshes the cooldown every
 * frame. The fast, invite and invited paths each store a popup opener in vcb and then go through
 * checkTryCount and _startBattle. _startBattle checks gems or tickets and loads spawn data, then
 * _cbStartBattle runs vcb. A party room later calls StartBattle, whose VLB callback switches
 * scenes.
 */
using UnityEngine;
using System.Collections.Generic;
using A;
using GameCore;

public class BossDungeonStartController : MonoBehaviour
{
    public UILabel stageLabel;
    public UILabel goldLabel;
    public UILabel fastEnterCostLabel;
    public UISprite costTypeSprite;
    public UISprite costType2Sprite;

    public UILabel bossNameLabel;
    public UILabel bossCoolTimeLabel;
    public UILabel bossDescriptionLabel;

    public UILabel todayCountLabel;


    public GameObject unitLayer;
    public GameObject HeroNewIconLayer;
    public GameObject SkillUpLayer;
    public GameObject leftBaseCampRoot;

    public UIGrid RewardGrid;
    public GameObject RewardPrefab;


    public GameObject buttonLayer;
    public GameObject lockedLayer;

    /// <summary>
    /// Written only by setCooltime. It starts false, so the fast and invite paths stay blocked
    /// until setCooltime has run with MAX_TRY_CNT above zero.
    /// </summary>
    private bool is_pass_cooltime;


    public GameObject prevBossBtnLayer;
    public GameObject nextBossBtnLayer;

    public GameObject SceneManager;
    public GameObject fastPopup;
    public GameObject invitePopup;
    public GameObject invitedPopup;

    public delegate void voidCallBack();

    private UIDraggablePanel dragPanel;

    private StageInfo stageInfo;

    /// <summary>
    /// Starts as an empty result so the try-count checks can read it before any count arrives.
    /// bossTryCnt replaces it only with a non-null result.
    /// </summary>
    private TryCountResult bossTryCntInfo = new TryCountResult();


    /// <summary>
    /// Index into bossList. nextBoss and beforeBoss keep it in range; initBossDungeon and
    /// setInvitedPopup may also change it.
    /// </summary>
    private int selectedIndex;
    private List<StageInfo> bossList;
    private ThemeInfo bossTheme;

    private bool is_free;

    private GameObject tempLeader;

    /// <summary>
    /// Starts true, so the first OnEnable resets the selection to the first boss. OnEnable sets it
    /// to false afterwards, so later enables keep the previous selection unless closeByBtn runs
    /// first.
    /// </summary>
    private bool closeByBtnClick = true;


    void OnEnable()
    {
        initBossDungeon();

        closeByBtnClick = false;

        SetHeroIcon();

    }

    public void closeByBtn()
    {
        closeByBtnClick = true;
    }

    /// <summary>
    /// Start runs after the first OnEnable, so these subscriptions begin only after the first view
    /// has been built.
    /// </summary>
    void Start()
    {
        dragPanel = RewardGrid.transform.parent.GetComponent<UIDraggablePanel>();

        // A try-count response refreshes bossTryCntInfo and the labels. A hero list update
        // refreshes the new-hero and skill badges.
        MainDataManager.instance.Subscribe(NotiKeys.BOSS_TRY_CNT_RESPONSE, gameObject, bossTryCnt);
        MainDataManager.instance.Subscribe(NotiKeys.HERO_ALL_LIST, gameObject, SetHeroIcon);
    }

    void Update()
    {
        if (bossCoolTimeLabel != null)
        {
            setCooltime();
        }
    }



    private void initBossDungeon()
    {
        SR.B(unitLayer);

        if (closeByBtnClick)
        {
            // Reset path: check the first-boss toggle, reload the theme's stage list and go back
            // to index 0.
            prevBossBtnLayer.GetComponent<UICheckbox>().isChecked = true;

            bossTheme = MainDataManager.instance.getCurrentBossTheme();
            bossList = MainDataManager.instance.getStageListByTheme(bossTheme.THEME);
            selectedIndex = 0;
            setNextButton();
        }

        // A boss clear recorded elsewhere flips the selection between indexes 0 and 1 when it
        // differs from the shown stage. For example, with index 0 shown and the clear matching a
        // different stage, index becomes 1; any index other than 0 becomes 0. The record is then
        // cleared so the flip happens only once.
        StageInfo clearedStageInfo = MainDataManager.instance.getBossClearedStageInfo();
        if (clearedStageInfo != null)
        {
            if (clearedStageInfo.STAGE != bossList[selectedIndex].STAGE)
            {
                if (selectedIndex == 0)
                {
                    selectedIndex = 1;
                }
                else
                {
                    selectedIndex = 0;
                }
            }

            MainDataManager.instance.setBossClearedStageInfo(null);
        }

        // The stage view is filled in only when this callback runs. It does not read ret; it calls
        // setStageInfo and sets is_free to false, so the full ticket cost is shown.
        MainDataManager.instance.isStageFreeTry(bossTheme.THEME, delegate(VLB ret)
        {
            setStageInfo();

            is_free = false;
        });
    }

    void _isFree(VLB ret)
    {
        if (ret.RESULT)
        {
            is_free = true;

            setCost("TICKET", 0);
        }
        else
        {
            setCost("TICKET", stageInfo.TICKET_COST);
        }

    }

    /// <summary>
    /// An out-of-tries state overrides the requested type and cost. For example, MAX_TRY_CNT 3 and
    /// TRY_CNT 5 give -2, clamped to 0, so the gem icon and GEM_COST are shown. A type other than
    /// TICKET or GEM leaves the sprites unchanged. Both labels get grouped digits, so 12000 becomes
    /// "12,000".
    /// </summary>
    void setCost(string type, int cost)
    {
        if (bossTryCntInfo != null)
        {
            int remainTryCnt = bossTryCntInfo.MAX_TRY_CNT - bossTryCntInfo.TRY_CNT;
            if (remainTryCnt < 0) remainTryCnt = 0;
            if (remainTryCnt == 0)
            {
                type = "GEM";

                cost = stageInfo.GEM_COST;
            }
        }

        switch (type)
        {
            case "TICKET":
                costTypeSprite.spriteName = "Icon_Money_Ticket_Fixed";
                costType2Sprite.spriteName = "Icon_Money_Ticket_Fixed";
                break;
            case "GEM":
                costTypeSprite.spriteName = "Icon_Money_Crystal";
                costType2Sprite.spriteName = "Icon_Money_Crystal";
                break;
        }


        goldLabel.text = string.Format("{0:#,0}", cost);
        fastEnterCostLabel.text = string.Format("{0:#,0}", cost);
    }

    void setNextButton()
    {
    }


    /// <summary>
    /// Shows both boss toggles and checks the second one when index 1 is selected. It then stores
    /// the selected stage, refreshes the try count, cost and locks, rebuilds the rewards, and
    /// requests the stage's wave data, which _setStageInfo handles.
    /// </summary>
    private void setStageInfo()
    {
        prevBossBtnLayer.SetActive(true);
        nextBossBtnLayer.SetActive(true);

        if (selectedIndex == 1)
        {
            nextBossBtnLayer.GetComponent<UICheckbox>().isChecked = true;
        }

        stageInfo = bossList[selectedIndex];
        MainDataManager.instance.setCurrentSelectedStageInformation(stageInfo);
        bossTryCnt();

        // Looks up the clear record of the previous stage code in the same theme. A non-null
        // result means the previous step is cleared.
        UserStageInfo clearInfo = MainDataManager.instance.getStageClearInformation(stageInfo.THEME, stageInfo.STAGE - 1);
        setCost("TICKET", stageInfo.TICKET_COST);


        // Unlock order: the content-open gate is checked first. After that, the first boss is
        // always open, and later bosses need the previous stage cleared.
        bool ret = MainDataManager.instance.isAbleOpenContent("STAGE", stageInfo.STAGE);
        if (ret == false)
        {
            ContentOpenInfo openhCondition = MainDataManager.instance.getContentOpenCondition("STAGE", stageInfo.STAGE);
            string warngning_msg = string.Empty;
            if (openhCondition.CHECK_TYPE == "STAGE")
            {
                // The open condition's LEVEL minus one is used as a boss stage code; for example,
                // LEVEL 5 looks up stage code 4. If no stage is found, the lock label is left
                // empty.
                StageInfo condtionStageInfo = MainDataManager.instance.getBossStageInfoByStageCode(openhCondition.LEVEL - 1);
                if (condtionStageInfo != null)
                    warngning_msg = Localizer.Translate("스테이지 [_STAGE_NAME_] 클리어 필요").Replace("_STAGE_NAME_", condtionStageInfo.STAGE_NAME);
            }
            else
            {
                warngning_msg = Localizer.Translate("계정LV _LEVEL_이상").Replace("_LEVEL_", openhCondition.LEVEL.ToString());
            }

            dpStartBtns(false, warngning_msg);
        }
        else if (selectedIndex == 0 || clearInfo != null)
        {
            dpStartBtns(true, string.Empty);
        }
        else
        {
            dpStartBtns(false, Localizer.Translate("이전 단계를 클리어하세요."));
        }

        loadStageReward();

        MainDataManager.instance.setStageInformation(stageInfo.STAGE, _setStageInfo);
    }

    /// <summary>
    /// Scans every wave and keeps the last unit marked BOSS_YN "Y" as the boss shown.
    /// </summary>
    private void _setStageInfo(List<List<UnitInfo>> unitWaveList)
    {
        UnitInfo boss = null;
        foreach (List<UnitInfo> unitInfoList in unitWaveList)
        {
            foreach (UnitInfo unitInfo in unitInfoList)
            {
                if (unitInfo.BOSS_YN.Equals("Y"))
                {
                    boss = unitInfo;
                }
            }
        }

        stageLabel.text = stageInfo.STAGE_NAME;

        if (is_free)
            setCost("TICKET", 0);
        else
            setCost("TICKET", stageInfo.TICKET_COST);

        bossNameLabel.text = boss.HERO_NAME;

        bossDescriptionLabel.text = bossTheme.DESCRIPTION;

        // Destroys the previous holder before creating a new one, so switching bosses does not
        // stack models under unitLayer.
        if (tempLeader != null)
        {
            Destroy(tempLeader);
        }
        tempLeader = new GameObject();
        SR.B(boss, unitLayer, true, tempLeader, true);

    }

    /// <summary>
    /// Copies each reward's type, value and count into new objects, then drops duplicates by type
    /// plus value, keeping the first one. For example, ITEM 100 x2 followed by ITEM 100 x5 shows
    /// only x2.
    /// </summary>
    public void loadStageReward()
    {
        List<RewardInfo> stageRewardList = MainDataManager.instance.getStageRewardInfo(stageInfo.STAGE);

        List<RewardInfo> rewardList = new List<RewardInfo>();
        foreach (RewardInfo mpReward in stageRewardList)
        {
            RewardInfo reward = new RewardInfo();
            reward.REWARD_TYPE = mpReward.REWARD_TYPE;
            reward.REWARD_VALUE = mpReward.REWARD_VALUE;
            reward.REWARD_CNT = mpReward.REWARD_CNT;
            rewardList.Add(reward);
        }

        Dictionary<string, bool> dic = new Dictionary<string, bool>();
        List<RewardInfo> results = new List<RewardInfo>();
        foreach (RewardInfo reward in rewardList)
        {
            if (dic.ContainsKey(reward.REWARD_TYPE + "  " + reward.REWARD_VALUE) == false)
            {
                dic[reward.REWARD_TYPE + "  " + reward.REWARD_VALUE] = true;
                results.Add(reward);
            }
        }

        Util.GameExtensions.DestroyChildren(RewardGrid);

        int i = 0;
        foreach (RewardInfo reward in results)
        {
            // Only these four reward types get a cell. Skipped types do not advance i, so cells
            // stay side by side at i * cellWidth.
            if (reward.REWARD_TYPE == "ITEM" || reward.REWARD_TYPE == "ESSENCE" || reward.REWARD_TYPE == "HERO" || reward.REWARD_TYPE == "SUMMON")
            {
                GameObject o = (GameObject)GameObject.Instantiate(RewardPrefab);
                o.transform.parent = RewardGrid.transform;
                o.transform.localPosition = new Vector3((float)(i * RewardGrid.cellWidth), 0, -10);
                o.transform.localScale = new Vector3(1, 1, 1);

                o.SendMessage("setReward", reward);
                i++;
            }
        }

        // The scroll position is reset only when at least one cell was built.
        if (dragPanel != null && i > 0)
            dragPanel.ResetPosition();
    }

    public void nextBoss()
    {
        if (selectedIndex < bossList.Count - 1)
        {
            selectedIndex++;
            setStageInfo();
        }
    }

    public void beforeBoss()
    {
        if (selectedIndex > 0)
        {
            selectedIndex--;
            setStageInfo();
        }
    }

    /// <summary>
    /// Selects the invited stage if bossList contains it; otherwise the selection is unchanged. The
    /// invited popup then opens through the shared try-count path.
    /// </summary>
    public void setInvitedPopup(StageInfo stage)
    {
        int index = 0;
        foreach (StageInfo info in bossList)
        {
            if (stage.STAGE == info.STAGE)
            {
                selectedIndex = index;
                setStageInfo();
                break;
            }

            index++;
        }


        vcb = popupInvited;

        checkItemInventoryCondition();
    }

    /// <summary>
    /// Popup opener that _cbStartBattle runs once spawn data has loaded. FastStartBattle,
    /// _InviteStartBattle and setInvitedPopup each set it just before checkItemInventoryCondition.
    /// </summary>
    public voidCallBack vcb;

    void popupInvited()
    {
        invitedPopup.SetActive(true);
        invitedPopup.SendMessage("setStageInfo", stageInfo);
    }

    /// <summary>
    /// Blocked while the entry cooldown shown by setCooltime is still running.
    /// </summary>
    private void FastStartBattle()
    {
        if (is_pass_cooltime == false)
        {
            MainViewController.ToastAlert(Localizer.Translate("입장 대기 시간이 남아 있습니다."));
            return;
        }

        vcb = popupFast;

        checkItemInventoryCondition();
    }

    void popupFast()
    {
        fastPopup.SetActive(true);
        fastPopup.SendMessage("setStageInfo", stageInfo);
    }

    private void InviteStartBattle()
    {
        if (is_pass_cooltime == false)
        {
            MainViewController.ToastAlert(Localizer.Translate("입장 대기 시간이 남아 있습니다."));
            return;
        }

        _InviteStartBattle();
    }

    private void _InviteStartBattle()
    {
        vcb = popupInvite;

        checkItemInventoryCondition();
    }

    void popupInvite()
    {
        invitePopup.SetActive(true);
        invitePopup.SendMessage("setStageInfo", stageInfo);
    }


    private void checkItemInventoryCondition()
    {
        checkTryCount(true);
    }

    private void showItemInvenAlert()
    {
        GameObject.Find("00_Common").GetComponent<MainViewController>().showCheckItemInvenPopup(doItemYes, doItemNo);
    }

    public void doItemYes()
    {
        checkTryCount(true);
    }

    public void doItemNo()
    {
    }

    public void dpStartBtns(bool show, string desc)
    {
        buttonLayer.SetActive(show);
        lockedLayer.SetActive(!show);
        UILabel label = lockedLayer.transform.FindChild("Label").GetComponent<UILabel>();
        label.text = desc;
    }

    /// <summary>
    /// The first call only schedules a second call after 0.2 s. bossTryCntInfo is therefore read
    /// when the timer fires, so a try-count update that arrives within that delay is seen.
    /// </summary>
    private void checkTryCount(bool is_wait)
    {
        if (is_wait == true)
        {
            TimeoutHelper.ExecWithTimeout(this, () =>
            {
                checkTryCount(false);
            }, 0.2f);



            return;
        }


        // With no free tries left, the gem cost is confirmed first; the confirm handler is the
        // parameterless _startBattle.
        if (bossTryCntInfo.TRY_CNT >= bossTryCntInfo.MAX_TRY_CNT)
        {
            string msg = Localizer.Translate("보석 __COUNT__개를 사용하여 입장하시겠습니까?");
            msg = msg.Replace("__COUNT__", stageInfo.GEM_COST.ToString());

            GameObject uiLayer = GameObject.Find("00_Common");
            uiLayer.GetComponent<MainViewController>().confirm(msg, _startBattle);
        }
        else
        {
            _startBattle();
        }
    }

    /// <summary>
    /// Checks the currency that matches the try state: gems when the tries are used up, otherwise
    /// tickets. It then saves the battle stage and theme, sets the battle type, clears the selected
    /// unit and loads spawn data, after which vcb runs.
    /// </summary>
    public void _startBattle()
    {
        UserInfo userInfo = MainDataManager.instance.getUserInfo();

        if (bossTryCntInfo.TRY_CNT >= bossTryCntInfo.MAX_TRY_CNT)
        {
            if (userInfo.GEM < stageInfo.GEM_COST)
            {
                MainViewController.ToastAlert(Localizer.Translate("보석이 부족합니다."));
                return;
            }
        }
        else
        {
            if (userInfo.TICKET < stageInfo.TICKET_COST)
            {
                MainViewController.ToastAlert(Localizer.Translate("티켓이 부족합니다."));
                return;
            }
        }

        PlayerPrefsUtil.SetInt("BATTLE_STAGE", stageInfo.STAGE, false);
        PlayerPrefsUtil.SetInt("BATTLE_THEME", stageInfo.THEME, false);

        MainDataManager.instance.setBattleType(EU.BattleType.dungeon_boss);
        MainDataManager.instance.setSelectedUnitInfo(null);
        MainDataManager.instance.setCurrentSpawnPosInfo(stageInfo.THEME, stageInfo.STAGE, _cbStartBattle);
    }

    private void _cbStartBattle()
    {
        vcb();
    }

    /// <summary>
    /// Called by BossFastRoomController._StartBattle. The method group resolves to the VLB overload
    /// of _startBattle.
    /// </summary>
    public void StartBattle()
    {
        __startBattle();
    }

    public void __startBattle()
    {
        MainDataManager.instance.changeSelectStage(stageInfo.THEME, stageInfo.STAGE, _startBattle);
    }

    public void StartBattle1()
    {
        __startBattle1();
    }

    public void __startBattle1()
    {
        MainDataManager.instance.isStageFreeTry(stageInfo.THEME, stageInfo.STAGE, _startBattle);
    }

    /// <summary>
    /// Result of changeSelectStage or isStageFreeTry. RESULT_CODE becomes the battle room id, the
    /// battle cache is cleared, all three popups are closed, and the SceneManager object receives
    /// ChangeScene.
    /// </summary>
    private void _startBattle(VLB result)
    {
        if (result.RESULT == false)
        {
            MainViewController.ToastAlert(Localizer.Translate("스테이지 진입시 오류가 발생했습니다. 티켓이 부족할 수 있습니다."));
            return;
        }

        MainDataManager.instance.setBattleRoomId(result.RESULT_CODE);

        MainDataManager.instance.clearCachedData(CachedDataType.BATTLE);

        fastPopup.SetActive(false);
        invitePopup.SetActive(false);
        invitedPopup.SetActive(false);
        SceneManager.SendMessage("ChangeScene");



    }

    /// <summary>
    /// Skipped until a stage is selected or when no count is available; the previous bossTryCntInfo
    /// is kept in that case. The label shows remaining over max, so MAX_TRY_CNT 3 with TRY_CNT 1
    /// gives (2/3).
    /// </summary>
    private void bossTryCnt()
    {
        if (stageInfo == null)
        {
            return;
        }

        TryCountResult tryCntInfo = MainDataManager.instance.getBossTryCount("BOSSCOUNT", stageInfo.STAGE);
        if (tryCntInfo == null)
        {
            return;
        }
        bossTryCntInfo = tryCntInfo;

        int remainTryCnt = bossTryCntInfo.MAX_TRY_CNT - bossTryCntInfo.TRY_CNT;
        if (remainTryCnt < 0) remainTryCnt = 0;

        if (todayCountLabel != null)
        {
            todayCountLabel.text = (Localizer.Translate("오늘입장")) + " (" + remainTryCnt + "/" + bossTryCntInfo.MAX_TRY_CNT + ")";
        }


        setCooltime();
    }

    /// <summary>
    /// Runs every frame from Update. When MAX_TRY_CNT is 0 or less, nothing changes, including
    /// is_pass_cooltime. Entry waits only while COOLTIME_RESET_DIFF is positive and time remains.
    /// For example, 1 h 5 min 3 s left is shown as 01:05:03.
    /// </summary>
    private void setCooltime()
    {
        if (bossCoolTimeLabel != null)
        {

            if (bossTryCntInfo.MAX_TRY_CNT > 0)
            {
                System.TimeSpan tempTime = OR.C(bossTryCntInfo.COOLTIME_RESET_AT);

                if (bossTryCntInfo.COOLTIME_RESET_DIFF > 0)
                {
                    if (tempTime.TotalSeconds > 0)
                    {
                        is_pass_cooltime = false;

                        string et = string.Format("{0:D2}:{1:D2}:{2:D2}",
                                                     tempTime.Hours,
                                                     tempTime.Minutes,
                                                     tempTime.Seconds);
                        bossCoolTimeLabel.text = (Localizer.Translate("입장대기")) + " " + et;
                    }
                    else
                    {
                        is_pass_cooltime = true;
                        bossCoolTimeLabel.text = (Localizer.Translate("입장가능"));
                    }
                }
                else
                {
                    is_pass_cooltime = true;
                    bossCoolTimeLabel.text = (Localizer.Translate("입장가능"));
                }
            }
        }
    }

    /// <summary>
    /// Both badges follow the same isNew flag.
    /// </summary>
    private void SetHeroIcon()
    {
        HeroNewIconLayer.SetActive(MainDataManager.instance.isNew());
        SkillUpLayer.SetActive(MainDataManager.instance.isNew());
    }

}
