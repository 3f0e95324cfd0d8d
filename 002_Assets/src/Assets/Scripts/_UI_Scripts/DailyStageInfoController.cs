/*
 * Runs a daily-dungeon stage popup. setStageInfo fills the labels, the cost, the enemy grid and
 * the reward grid from a StageInfo, and hooks both helper selectors to the buddy portrait. Try
 * counts arrive through setTryCntInfo and the DAILY_UPDATE event, and Update recomputes the
 * cooldown each frame, which sets is_pass_cooltime to gate entry. An entry press runs a chain of
 * checks: cooldown, hero inventory, item inventory, then a try-count check 0.2 s later, and
 * finally the action stored in next. That action either opens the buddy layer or starts the
 * battle, which can charge a sidekick fee, hands the helper to the league manager and changes
 * scene when the server reply succeeds.
 */
using UnityEngine;
using System.Collections.Generic;

using A;
using GameCore;

/// <summary>
/// Null checks guard only stageLabel, coolTimeLabel and teamPowerLabel, plus the two helper
/// controllers inside getFriends and getSideKick; every other inspector reference is used directly.
/// </summary>
public class DailyStageInfoController : MonoBehaviour {
    public UILabel stageLabel;
    public UILabel stageIndex;

    /// <summary>
    /// setStageInfo hides DisableButton and shows OKButton.
    /// </summary>
    public GameObject DisableButton;
    public GameObject OKButton;
    public UILabel ticketCostLabel;
    public UISprite costTypeSprite;
    public UILabel startBattleBtnLabel;

    public UILabel coolTimeLabel;

    /// <summary>
    /// Each *2 widget mirrors its counterpart above: every write to the first copy is copied to the
    /// second.
    /// </summary>
    public UILabel ticketCostLabel2;
    public UISprite costTypeSprite2;
    public UILabel startBattleBtnLabel2;

    public UILabel coolTimeLabel2;

    /// <summary>
    /// setRewardList destroys this grid's children and rebuilds them.
    /// </summary>
    public UIGrid RewardGrid;
    public GameObject RewardMonsterPrefab;
    public GameObject RewardEssencePrefab;
    public GameObject RewardResourcePrefab;

    /// <summary>
    /// getFriends and getSideKick show one of these two controllers and hide the other.
    /// </summary>
    public SelectHelperController helperFriendController;
    public SelectHelperController helperSidekickController;

    public GameObject leftBaseCampRoot;
    public GameObject rightBaseCampRoot;

    public UISprite buddyHeroHeadSprite;
    public GameObject buddyDefaultPhotoObject;
    public UILabel buddyTextLabel;

    public GameObject buddyLayer;

    public GameObject teamBtnLayer;

    public GameObject HeroNewIconLayer;
    public GameObject SkillUPLayer;

    public UILabel teamPowerLabel;
    public UILabel enemyPowerLabel;

    public UIGrid StageMonsterGrid;
    public GameObject StageMonsterPrefab;
    public GameObject DropTargetInfoLayer;

    /// <summary>
    /// Set by setStageInfo and read by checkTryCnt, setCost, setRewardList and the battle-start
    /// methods, so setStageInfo must run before any of them.
    /// </summary>
    public StageInfo stageInfo;

    /// <summary>
    /// Points at whichever helper controller is shown. It is null until getFriends runs in Start.
    /// </summary>
    private SelectHelperController helperController;

    /// <summary>
    /// Stays null until setTryCntInfo receives a non-null result. setCost and setCooltime skip work
    /// while it is null, but _startBattle, _startBattle2 and checkTryCount read it without a check.
    /// </summary>
    TryCountResult dailyTryCntInfo = null;

    /// <summary>
    /// Starts false, so entry is refused until setCooltime finds the cooldown elapsed. That
    /// requires try info with MAX_TRY_CNT above zero.
    /// </summary>
    bool is_pass_cooltime = false;

    /// <summary>
    /// Rebuilt by setRewardList. hasHero and hasItem decide whether the hero and item inventory
    /// checks apply.
    /// </summary>
    List<RewardInfo> rewardList;
    bool hasHero = false;
    bool hasItem = false;

    bool btn_enable = true;

    /// <summary>
    /// The continuation that checkTryCount runs once every check passes. It is assigned before the
    /// cooldown test, so a refused press still replaces it.
    /// </summary>
    private System.Action next = null;

    /// <summary>
    /// Holds "FRIEND" or "SIDEKICK" and is kept in step with helperController by getFriends and
    /// getSideKick.
    /// </summary>
    string helper_type = "FRIEND";

    /// <summary>
    /// All three listeners are registered against this gameObject. The popup then defaults to the
    /// friend helper.
    /// </summary>
    void Start() {
        MainDataManager.GetUnionSkillManager().AddListener(BaseCampManager.BaseCampEvent.MyBaseCampChanged, gameObject, new BaseCampManager.BaseCampEventHandler(SetUserBaseCamp));
        MainDataManager.instance.AddEvent(MainDataEvent.DAILY_UPDATE, gameObject, new MEB.YBB(checkTryCnt));
        MainDataManager.instance.addListener(A.TBB.HZ.J, gameObject, new A.TBB.IZ(setTeamPower));

        getFriends();
    }

    /// <summary>
    /// Team power and the hero icons are recomputed each time the popup becomes active.
    /// </summary>
    void OnEnable() {
        MainDataManager.GetEquipCharManager().IB(string.Empty);

        setTeamPower();
    }

    /// <summary>
    /// Resets the buddy portrait to its empty state, so a reopened popup shows no stale hero.
    /// </summary>
    void OnDisable() {
        selectedHero(null);
    }

    /// <summary>
    /// Per-frame refresh keeps the countdown text and is_pass_cooltime current while the popup is
    /// open.
    /// </summary>
    void Update() {
        if (coolTimeLabel != null) {
            setCooltime();
        }
    }

    /// <summary>
    /// Both helper controllers call this back. Null shows the default photo with the localized
    /// prompt; a unit shows its head sprite and its USER_NAME.
    /// </summary>
    private void selectedHero(UnitInfo ui) {
        if (ui == null) {
            buddyDefaultPhotoObject.SetActive(true);
            buddyHeroHeadSprite.gameObject.SetActive(false);
            buddyTextLabel.gameObject.SetActive(false);
            buddyTextLabel.text = Localizer.Translate("친구 영웅 추가");
            buddyTextLabel.gameObject.SetActive(true);
        }
        else {
            buddyHeroHeadSprite.spriteName = ui.SPRITE_NAME;

            buddyTextLabel.gameObject.SetActive(false);
            buddyTextLabel.text = ui.USER_NAME;
            buddyTextLabel.gameObject.SetActive(true);

            buddyDefaultPhotoObject.SetActive(false);
            buddyHeroHeadSprite.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// When try info exists and no tries remain, the requested cost is replaced by gems at
    /// stageInfo.GEM_COST. For example, MAX_TRY_CNT 3 and TRY_CNT 3 give 0 left, as do TRY_CNT 5
    /// (−2 clamped to 0); both switch to gems. A type other than TICKET or GEM leaves the sprite
    /// unchanged but still shows the number.
    /// </summary>
    private void setCost(string type, int cost) {
        if (dailyTryCntInfo != null) {
            int tryCnt = dailyTryCntInfo.MAX_TRY_CNT - dailyTryCntInfo.TRY_CNT;
            tryCnt = tryCnt < 0 ? 0 : tryCnt;

            if (tryCnt == 0) {
                type = "GEM";
                cost = stageInfo.GEM_COST;
            }
        }
        switch (type) {
            case "TICKET":
                costTypeSprite.spriteName = "Icon_Money_Ticket_Fixed";
                break;
            case "GEM":
                costTypeSprite.spriteName = "Icon_Money_Crystal";
                break;
            default:
                break;
        }
        costTypeSprite2.spriteName = costTypeSprite.spriteName;
        ticketCostLabel.text = cost.ToString();
        ticketCostLabel2.text = ticketCostLabel.text;
    }

    /// <summary>
    /// Order matters here: stageInfo is stored first because setCost, setStageMonster and
    /// setRewardList all read it.
    /// </summary>
    public void setStageInfo(StageInfo stageInfo) {
        this.stageInfo = stageInfo;
        if (stageLabel != null)
            stageLabel.text = stageInfo.STAGE_NAME + "";
        stageIndex.text = stageInfo.STAGE_NO;

        DisableButton.SetActive(false);
        OKButton.SetActive(true);

        // setCost sees dailyTryCntInfo as it is at this moment; setTryCntInfo does not call
        // setCost again.
        setCost("TICKET", stageInfo.TICKET_COST);

        // __startBatle writes these same two keys again right before the quest request.
        PlayerPrefsUtil.SetInt("BATTLE_STAGE", stageInfo.STAGE, false);
        PlayerPrefsUtil.SetInt("BATTLE_THEME", stageInfo.THEME, false);

        SetUserBaseCamp();
        // SendMessage needs a receiver named setStageCampInfo on rightBaseCampRoot; otherwise
        // Unity logs an error.
        rightBaseCampRoot.SendMessage("setStageCampInfo", stageInfo.STAGE_SEQ);

        helperFriendController.addEventHandler(this.selectedHero);
        helperFriendController.setStageInfo();

        helperSidekickController.addEventHandler(this.selectedHero);
        helperSidekickController.setStageInfo();

        setStageMonster();

        setRewardList();

        // The drop-target panel stays hidden until setDropTargetInfo shows it.
        DropTargetInfoLayer.SetActive(false);
    }

    /// <summary>
    /// Builds the enemy preview from the wave list passed to the quest-manager callback, then shows
    /// the average enemy power per wave.
    /// </summary>
    private void setStageMonster() {
        MainDataManager.GetQuestManager().B(stageInfo.STAGE, delegate (List<List<UnitInfo>> wave_list) {
            Dictionary<int, UnitInfo> dicStageMonster = new Dictionary<int, UnitInfo>();
            int power = 0;
            UnitInfo bossMonster = null;

            // Units are de-duplicated by HERO_IDX, so the last unit with an index wins. Power
            // still adds up every unit, repeats included.
            foreach (List<UnitInfo> waveElement in wave_list) {
                foreach (UnitInfo unit in waveElement) {
                    if (unit.BOSS_YN == "Y") {
                        bossMonster = unit;
                    }
                    dicStageMonster[unit.HERO_IDX] = unit;
                    power += unit.POWER;
                }
            }
            // Stores the last boss-flagged unit again, so the boss version wins over a later
            // non-boss unit that shares its HERO_IDX.
            if (bossMonster != null) {
                dicStageMonster[bossMonster.HERO_IDX] = bossMonster;
            }
            StageMonsterGrid.ClearChild();

            List<UnitInfo> listStageMonster = new List<UnitInfo>();
            foreach (KeyValuePair<int, UnitInfo> _KV in dicStageMonster) {
                listStageMonster.Add(_KV.Value);
            }

            // The sort key puts bosses first, since "0" sorts before "1", then orders by HERO_IDX
            // padded to six digits so string order matches numeric order. For example, boss 42
            // gives "Monster_0_000042", which comes before non-boss 7, "Monster_1_000007".
            listStageMonster.Sort(delegate (UnitInfo unit1, UnitInfo unit2) {
                string str1 = "Monster_" + (unit1.BOSS_YN == "Y" ? "0" : "1") + "_" + unit1.HERO_IDX.ToString("000000");
                string str2 = "Monster_" + (unit2.BOSS_YN == "Y" ? "0" : "1") + "_" + unit2.HERO_IDX.ToString("000000");
                return str1.CompareTo(str2);
            });

            int arrayIdx = 0;
            foreach (UnitInfo unitInfo in listStageMonster) {
                GameObject newMonster = (GameObject)Instantiate(StageMonsterPrefab);
                newMonster.transform.parent = StageMonsterGrid.transform;
                newMonster.transform.localScale = new Vector3(1f, 1f, 1f);
                // Each icon is placed manually at display index × cellWidth.
                newMonster.transform.localPosition = new Vector3(StageMonsterGrid.cellWidth * arrayIdx, 0f, -10f);
                newMonster.GetComponent<HeroSimpleController>().setHeroInfo(unitInfo.HERO_IDX);
                newMonster.GetComponent<HeroSimpleController>().setBossLayer((unitInfo.BOSS_YN == "Y") ? true : false);

                newMonster.name = "Monster_" + ((unitInfo.BOSS_YN == "Y") ? "0" : "1") + "_" + arrayIdx.ToString("000");

                arrayIdx++;
            }

            // Integer average over waves. For example, wave sums of 300 and 500 give 800 / 2 =
            // 400, shown as "400".
            power /= wave_list.Count;
            enemyPowerLabel.text = power.ToString("n0");

            // Resets the scroll offset of the draggable panel that holds the grid after the
            // rebuild.
            StageMonsterGrid.transform.parent.gameObject.GetComponent<UIDraggablePanel>().ResetPosition();
        });
    }

    /// <summary>
    /// Handler for DAILY_UPDATE. It re-reads the count for this stage's theme, so stageInfo must
    /// already be set.
    /// </summary>
    void checkTryCnt() {
        setTryCntInfo(MainDataManager.instance.getBossTryCount("DAILYCOUNT", stageInfo.THEME));
    }

    /// <summary>
    /// A null result is ignored, and the previous info stays in place.
    /// </summary>
    public void setTryCntInfo(TryCountResult dailyTryCntInfo) {
        if (dailyTryCntInfo == null)
            return;
        this.dailyTryCntInfo = dailyTryCntInfo;

        int tryCnt = dailyTryCntInfo.MAX_TRY_CNT - dailyTryCntInfo.TRY_CNT;
        tryCnt = tryCnt < 0 ? 0 : tryCnt;

        if (startBattleBtnLabel.text != null) {
            // The button shows remaining and maximum tries. For example, MAX_TRY_CNT 3 and TRY_CNT
            // 1 give "(2/3)" after the translated prefix.
            startBattleBtnLabel.text = Localizer.Translate("입장") + "(" + tryCnt + @"/" + dailyTryCntInfo.MAX_TRY_CNT + @")";
            startBattleBtnLabel2.text = startBattleBtnLabel.text;
        }
        // Updates the cooldown right away instead of waiting for the next Update.
        setCooltime();
    }

    private void setCooltime() {
        if (coolTimeLabel != null) {
            // When MAX_TRY_CNT is zero or there is no info, neither the label nor is_pass_cooltime
            // changes.
            if (dailyTryCntInfo != null && dailyTryCntInfo.MAX_TRY_CNT > 0) {
                // COOLTIME_RESET_AT is converted to local time so it can be subtracted from
                // DateTime.Now.
                System.DateTime reset_at = Util.GameExtensions.ToDateTime(dailyTryCntInfo.COOLTIME_RESET_AT).ToLocalTime();
                System.TimeSpan ts = reset_at - System.DateTime.Now;

                // Counting down requires both a positive COOLTIME_RESET_DIFF and time still
                // remaining; otherwise entry is allowed.
                if (dailyTryCntInfo.COOLTIME_RESET_DIFF > 0 && ts.TotalSeconds > 0) {
                    is_pass_cooltime = false;
                    // Only the Minutes and Seconds parts are shown, so 1 h 5 min 3 s displays as
                    // "05:03".
                    string str = string.Format("{0:D2}:{1:D2}", ts.Minutes, ts.Seconds);
                    coolTimeLabel.text = str;
                    coolTimeLabel2.text = coolTimeLabel.text;
                } else {
                    is_pass_cooltime = true;
                    coolTimeLabel.text = Localizer.Translate("입장가능");
                    coolTimeLabel2.text = coolTimeLabel.text;
                }
            }
        }
    }

    /// <summary>
    /// Clears the checkbox on the slot passed in.
    /// </summary>
    void selectSlot(MemberSlotController selectedMsc) {
        selectedMsc.GetComponent<UICheckbox>().isChecked = false;
    }

    /// <summary>
    /// Copies the stage's rewards, found by STAGE_SEQ, into RewardInfo objects and sets the
    /// inventory flags. It then draws one icon for each distinct type and value pair.
    /// </summary>
    public void setRewardList() {
        rewardList = new List<RewardInfo>();
        hasHero = false;
        hasItem = false;

        List<MLB> _rewardList = MainDataManager.GetStageManager().ghk(stageInfo.STAGE_SEQ);

        foreach (MLB _reward in _rewardList) {
            RewardInfo reward = new RewardInfo();
            reward.REWARD_TYPE = _reward.REWARD_TYPE;
            reward.REWARD_VALUE = _reward.REWARD_VALUE;
            reward.REWARD_CNT = _reward.REWARD_CNT;
            rewardList.Add(reward);

            if (_reward.REWARD_TYPE == "HERO") {
                hasHero = true;
            }
            // Both ITEM and ACCESSORY rewards count as taking item inventory space.
            if (_reward.REWARD_TYPE == "ITEM" || _reward.REWARD_TYPE == "ACCESSORY") {
                hasItem = true;
            }
        }

        clearReward();

        // The key is TYPE_VALUE. A second "HERO_101" is skipped for display but remains in
        // rewardList.
        HashSet<string> hashSet = new HashSet<string>();

        // Counts only the icons actually placed, so skipped duplicates leave no gap in position or
        // name.
        int tempCnt = 0;

        RewardGrid.Reposition();

        int count = 0;
        while (count < rewardList.Count) {
            RewardInfo reward = rewardList[count];
            string key = reward.REWARD_TYPE + "_" + reward.REWARD_VALUE;
            if (hashSet.Contains(key))
            {
                ++count;
                continue;
            }

            bool add = hashSet.Add(key);
            
            // HERO uses the monster prefab. ESSENCE, ITEM and ACCESSORY share the essence prefab
            // with different setters. Every other type gets the resource prefab along with the
            // whole RewardInfo.
            if (reward.REWARD_TYPE.Equals("HERO")) {
                GameObject newObject = (GameObject)Instantiate(RewardMonsterPrefab);
                newObject.transform.parent = RewardGrid.transform;
                newObject.transform.localScale = new Vector3(1f, 1f, 1f);
                newObject.transform.localPosition = new Vector3(RewardGrid.cellWidth * tempCnt, 0f, 1f);
                newObject.GetComponent<HeroSimpleController>().setHeroInfo(reward.REWARD_VALUE);

                newObject.name = "Reward_" + form(tempCnt);
                ++tempCnt;
            } else if (reward.REWARD_TYPE.Equals("ESSENCE")) {
                GameObject newObject = (GameObject)Instantiate(RewardEssencePrefab);
                newObject.transform.parent = RewardGrid.transform;
                newObject.transform.localScale = new Vector3(1f, 1f, 1f);
                newObject.transform.localPosition = new Vector3(RewardGrid.cellWidth * tempCnt, 0f, 1f);
                newObject.GetComponent<EssenceSimpleController>().setEssenceInfo(reward.REWARD_VALUE);

                newObject.name = "Reward_" + form(tempCnt);
                ++tempCnt;
            } else if (reward.REWARD_TYPE.Equals("ITEM")) {
                GameObject newObject = (GameObject)Instantiate(RewardEssencePrefab);
                newObject.transform.parent = RewardGrid.transform;
                newObject.transform.localScale = new Vector3(1f, 1f, 1f);
                newObject.transform.localPosition = new Vector3(RewardGrid.cellWidth * tempCnt, 0f, 1f);
                newObject.GetComponent<EssenceSimpleController>().setItemInfo(reward.REWARD_VALUE);

                newObject.name = "Reward_" + form(tempCnt);
                ++tempCnt;
            } else if (reward.REWARD_TYPE.Equals("ACCESSORY")) {
                GameObject newObject = (GameObject)Instantiate(RewardEssencePrefab);
                newObject.transform.parent = RewardGrid.transform;
                newObject.transform.localScale = new Vector3(1f, 1f, 1f);
                newObject.transform.localPosition = new Vector3(RewardGrid.cellWidth * tempCnt, 0f, 1f);
                newObject.GetComponent<EssenceSimpleController>().setAccessoryInfo(reward.REWARD_VALUE);

                // Accessory icons are named with an "Item_" prefix; all the others use "Reward_".
                newObject.name = "Item_" + form(tempCnt);
                ++tempCnt;
            } else {
                GameObject newObject = (GameObject)Instantiate(RewardResourcePrefab);
                newObject.transform.parent = RewardGrid.transform;
                newObject.transform.localScale = new Vector3(1f, 1f, 1f);
                newObject.transform.localPosition = new Vector3(RewardGrid.cellWidth * tempCnt, 0f, 1f);
                newObject.GetComponent<ResourceSimpleController>().setResourceInfo(reward);

                newObject.name = "Reward_" + form(tempCnt);
                ++tempCnt;
            }

            ++count;
        }

        RewardGrid.Reposition();
    }
    /// <summary>
    /// Pads to two digits, so 3 becomes "03".
    /// </summary>
    string form(int idx) {
        return "" + idx.ToString("00");
    }
    void clearReward() {
        Util.GameExtensions.DestroyChildren(RewardGrid);
    }

    /// <summary>
    /// Points next at _startBattle2, so the check chain ends by opening the buddy layer rather than
    /// starting the battle.
    /// </summary>
    public void StartBattleBuddy() {
        next = _startBattle2;
        if (!is_pass_cooltime) {
            MainViewController.ToastAlert(Localizer.Translate("입장 대기 시간이 남아 있습니다."));
            return;
        }

        checkInventoryCondition();
    }
    /// <summary>
    /// When the tries are used up, the check is for enough gems for GEM_COST; otherwise it is for
    /// enough tickets for TICKET_COST. setCanBack(true) runs before either check, so it is set even
    /// when a toast stops the call.
    /// </summary>
    public void _startBattle2() {
        MainDataManager.instance.setCanBack(true);

        UserInfo playerInfo = MainDataManager.instance.getUserInfo();
        if (dailyTryCntInfo.TRY_CNT >= dailyTryCntInfo.MAX_TRY_CNT) {
            if (playerInfo.GEM < stageInfo.GEM_COST) {
                MainViewController.ToastAlert(Localizer.Translate("보석이 부족합니다."));
                return;
            }
        } else {
            if (playerInfo.TICKET < stageInfo.TICKET_COST) {
                MainViewController.ToastAlert(Localizer.Translate("티켓이 부족합니다."));
                return;
            }
        }

        buddyLayer.SetActive(true);
    }

    /// <summary>
    /// Points next at _startBattle, so the check chain ends by starting the battle directly.
    /// </summary>
    public void StartBattle() {   // 입장 버튼
        next = _startBattle;
        if (!is_pass_cooltime) {
            MainViewController.ToastAlert(Localizer.Translate("입장 대기 시간이 남아 있습니다."));
            return;
        }

        checkInventoryCondition();
    }

    /// <summary>
    /// A hero reward needs room for one more unit. With UNIT_COUNT 50, owning 50 gives 51 &gt; 50
    /// and shows the popup, while owning 49 continues.
    /// </summary>
    void checkInventoryCondition() {
        GameObject.Find("00_Common").GetComponent<MainViewController>().hideAlert();

        UserInfo player = MainDataManager.instance.getUserInfo();
        List<UnitInfo> userHeroList = MainDataManager.instance.getUnitInfoList();
        if (hasHero) {
            if (userHeroList.Count + 1 > player.UNIT_COUNT) {
                showHeroInvenAlert();
                return;
            }
        }

        checkItemInventoryCondition();
    }
    void showHeroInvenAlert() {
        // Yes resumes the chain at the item check through doYes. No ends the chain.
        GameObject.Find("00_Common").GetComponent<MainViewController>().showCheckHeroInvenPopup(doYes, doNo);
    }

    public void doYes() {
        checkItemInventoryCondition();
    }

    public void doNo() {

    }

    /// <summary>
    /// Uses &gt;=, so with ITEM_COUNT 100, holding 99 items already shows the popup.
    /// </summary>
    void checkItemInventoryCondition() {
        UserInfo player = MainDataManager.instance.getUserInfo();
        int itemCnt = MainDataManager.instance.getItemInventoryCount();
        if (hasItem) {
            if (itemCnt + 1 >= player.ITEM_COUNT ) {
                showItemInvenAlert();
                return;
            }
        }

        checkTryCount(true);
    }

    void showItemInvenAlert() {
        GameObject.Find("00_Common").GetComponent<MainViewController>().showCheckItemInvenPopup(doItemYes, doItemNo);
    }

    public void doItemYes() {
        checkTryCount(true);
    }

    public void doItemNo() {
        
    }

    /// <summary>
    /// The first call reschedules itself with false after 0.2 s on this component. The second call
    /// stops with a toast if no tries remain; otherwise it runs next.
    /// </summary>
    void checkTryCount(bool is_wait) {
        if (is_wait) {
            Util.GameExtensions.InvokeDelayed(this, delegate () {
                checkTryCount(false);
            }, 0.2f);
            return;
        }

        if (dailyTryCntInfo.TRY_CNT >= dailyTryCntInfo.MAX_TRY_CNT) {
            MainViewController.ToastAlert(Localizer.Translate("오늘의 시도 횟수를 모두 사용하였습니다."));
            return;
        }
        next();
    }
    /// <summary>
    /// After the currency check, a chosen helper of type SIDEKICK goes through the gold fee first.
    /// A friend helper, or no helper, starts straight away.
    /// </summary>
    public void _startBattle() {
        MainDataManager.instance.setCanBack(true);
        
        UserInfo playerInfo = MainDataManager.instance.getUserInfo();
        if (dailyTryCntInfo.TRY_CNT >= dailyTryCntInfo.MAX_TRY_CNT) {
            if (playerInfo.GEM < stageInfo.GEM_COST) {
                MainViewController.ToastAlert(Localizer.Translate("보석이 부족합니다."));
                return;
            }
        } else {
            if (playerInfo.TICKET < stageInfo.TICKET_COST) {
                MainViewController.ToastAlert(Localizer.Translate("티켓이 부족합니다."));
                return;
            }
        }
        
        if (helperController.getHelper() != null) {
            if (helper_type == "SIDEKICK") {
                useSideKick();
                return;
            }
        }
        cb_startBattle();
    }

    /// <summary>
    /// The gold fee comes from the stage manager's sidekickUseGold. If JR.B rejects the amount, the
    /// message from JR.B(currencyType) is shown and the request is never sent.
    /// </summary>
    void useSideKick() {
        string currencyType = "GOLD";
        int currencyValue = MainDataManager.GetStageManager().cjf.sidekickUseGold;


        if (!JR.B(currencyType, currencyValue)) {
            MainViewController.ToastAlert(JR.B(currencyType));
            return;
        }

        // Sends the sidekick's USER_SEQ to the league manager. The reply comes back in
        // cbSidekickReward.
        MainDataManager.GetLeagueManager().B(helperController.getHelper().USER_SEQ, new System.Action<VLB>(cbSidekickReward));
    }

    /// <summary>
    /// On success the helper is passed to the battle manager and the battle starts. On failure only
    /// the localized alert appears.
    /// </summary>
    void cbSidekickReward(VLB result) {
        if (result.RESULT) {
            //보상
            MainDataManager.GetBattleManager().D(helperController.getHelper());

            cb_startBattle();
        } else {
            //에러 
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(Localizer.Translate("친구를 데려가는 중 오류가 발생했습니다."));
        }
    }

    /// <summary>
    /// Hands the battle type and the current helper to the league manager, then requests entry for
    /// this theme and stage with __startBatle as the callback. The helper selection is reset after
    /// the request is issued.
    /// </summary>
    void cb_startBattle() {
        MainDataManager.GetLeagueManager().B(A.EU.BattleType.stage);

        MainDataManager.GetLeagueManager().C(helperController.getHelper());
        MainDataManager.GetLeagueManager().B(helperController.getHelper());

        MainDataManager.GetLeagueManager().C(stageInfo.THEME, stageInfo.STAGE, __startBatle);

        helperController.initHelper();
    }

    void __startBatle() {
        PlayerPrefsUtil.SetInt("BATTLE_STAGE", stageInfo.STAGE, false);
        PlayerPrefsUtil.SetInt("BATTLE_THEME", stageInfo.THEME, false);

        // _startBattle here resolves to the VLB overload, which receives the server reply. The
        // parameterless overload is the one stored in next.
        MainDataManager.GetQuestManager().D(stageInfo.THEME, stageInfo.STAGE, _startBattle);
    }

    void _startBattle(VLB result) {
        // The buddy layer is hidden whether entry succeeds or fails.
        buddyLayer.SetActive(false);
        if (result.RESULT) {
            // On success the result code goes to the league manager, the back menu is set to
            // DUNGEON, and SceneManager is told to change scene.
            MainDataManager.GetLeagueManager().G(result.RESULT_CODE);
            MainDataManager.instance.setBackMenu(EM.MainMenuType.DUNGEON);
            GameObject.Find("SceneManager").SendMessage("ChangeScene");
        } else {
            string str = "";
            switch (result.RESULT_CODE) {
                // Only E_STAGE_DAILY_OFF has its own message; every other code falls back to the
                // generic one.
                case "E_STAGE_DAILY_OFF":
                    str = "오늘의 요일 던전으로 진입해 주세요.";
                    break;
                default:
                    str = "스테이지 진입시 오류가 발생했습니다. 티켓이 모자를 수 있습니다.";
                    break;
            }
            MainViewController.ToastAlert(Localizer.Translate(str));
        }
    }

    void OpenCampPopup() {
        GameObject.Find("00_Common").GetComponent<MenuController>().setCampLayer();
    }

    void SetUserBaseCamp() {
    }
    
    /// <summary>
    /// The flag is stored for showTeam, and the team button layer is shown or hidden to match.
    /// </summary>
    public void setTeamButton(bool btn_enable) {
        this.btn_enable = btn_enable;
        teamBtnLayer.SetActive(btn_enable);
    }

    /// <summary>
    /// Shows the drop-target panel and passes dropInfo to its controller.
    /// </summary>
    public void setDropTargetInfo(TMB dropInfo) {
        DropTargetInfoLayer.SetActive(true);
        DropTargetInfoLayer.GetComponent<DropTargetInfoController>().on_change_target(dropInfo);
    }

    /// <summary>
    /// Destroys the entire popup object, this component included.
    /// </summary>
    void closeStageInfoPopup() {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Opens the team layer only while btn_enable is true.
    /// </summary>
    public void showTeam() {
        if (btn_enable) {
            GameObject.Find("00_Common")
                .GetComponent<MenuController>()
                .setTeamLayerFromDaily();
        }
    }

    /// <summary>
    /// Looks up the rune popup by its hierarchy path and activates it.
    /// </summary>
    public void showRune() {
        GameObject.Find("03_Center_PopUp/Popup_Rune").SetActive(true);
    }

    /// <summary>
    /// Shows god() from the equip character manager with thousands separators, then refreshes the
    /// hero icons.
    /// </summary>
    void setTeamPower() {
        if (teamPowerLabel != null) {
            teamPowerLabel.text = MainDataManager.GetEquipCharManager().god().ToString("n0");
        }

        SetHeroIcon();
    }

    void SetHeroIcon() {
        // Both indicator layers follow the same gkc() result.
        HeroNewIconLayer.SetActive(MainDataManager.GetBattleManager().gkc());
        SkillUPLayer.SetActive(MainDataManager.GetBattleManager().gkc());
    }

    /// <summary>
    /// Selects the friend helper: it shows the friend controller, hides the sidekick one, and makes
    /// it the controller that battle start reads.
    /// </summary>
    public void getFriends() {
        this.helper_type = "FRIEND";
        if (helperFriendController != null) {
            helperFriendController.gameObject.SetActive(true);
        }

        if (helperSidekickController != null) {
            helperSidekickController.gameObject.SetActive(false);
        }
        this.helperController = helperFriendController;
    }

    /// <summary>
    /// Selects the sidekick helper, so _startBattle charges the gold fee whenever a helper is
    /// chosen.
    /// </summary>
    public void getSideKick() {
        this.helper_type ="SIDEKICK";
        if (helperFriendController != null) {
            helperFriendController.gameObject.SetActive(false);
        }

        if (helperSidekickController != null) {
            helperSidekickController.gameObject.SetActive(true);
        }

        this.helperController = helperSidekickController;
    }
}
