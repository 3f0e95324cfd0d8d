/*
 * Runs a stage-info popup. When it is enabled it reads the current screen type from
 * MainDataManager; for a stage it loads StageInfo and the player's UserStageInfo, then fills in
 * the labels, button states, enemy lineup and reward grid, and may start a tutorial guide. Battle,
 * buddy and raid entry all share one chain: a daily try-limit check, then the hero and item
 * inventory checks, then the `next` action that the entry method stored. For a battle, `next`
 * checks tickets, may pay for a sidekick, and requests entry through several callbacks that end in
 * a scene change. helper_type and helperController record which helper panel, friend or sidekick,
 * is active.
 */
using UnityEngine;
using System.Collections.Generic;
using A;

public class StageInfoController : MonoBehaviour {

    /// <summary>
    /// Gates showTeam. Only setTeamButton changes it, and that call also shows or hides
    /// TeamBtnLayer.
    /// </summary>
    private bool btn_enable = true;
    /// <summary>
    /// Holds "FRIEND" or "SIDEKICK", set by getFriends and getSideKick. _startBattle reads it to
    /// decide whether the sidekick gold payment must run before battle entry.
    /// </summary>
    private string helper_type = "FRIEND";

    public UILabel stageLabel;
    public UILabel stageIndex;

    public GameObject DisableButton;
    public GameObject EliteDisableButton;
    public GameObject OKButton;

    /// <summary>
    /// Both ticket labels always receive the same text, whether that is the stage's TICKET_COST or
    /// "0" when is_free is set.
    /// </summary>
    public UILabel ticketCostLabel;

    public UILabel ticketCostLabel2;

    public UIGrid RewardGrid;

    public GameObject RewardMonsterPrefab;
    public GameObject RewardEssencePrefab;

    public GameObject TeamBtnLayer;

	/// <summary>
	/// Both helper panels get selectedHero as their event handler in setStageInfo. Only one panel
	/// is active at a time.
	/// </summary>
	public SelectHelperController helperFriendController;
	public SelectHelperController helperSidekickController;

    public GameObject leftBaseCampRoot;
    public GameObject rightBaseCampRoot;

    public string CampPopupPath;

    public UISprite buddyHeroHeadSprite;
    public GameObject buddyDefaultPhotoObject;

    public UILabel buddyTextLabel;

    public GameObject buddyLayer;

    public GameObject HeroNewIconLayer;

    public GameObject SkillUPLayer;

	public UIGrid StageMonsterGrid;
	public GameObject StageMonsterPrefab;

	public GameObject DropTargetInfoLayer;

	public UILabel RaidLabel;

    public UILabel StartLabel;
    public UILabel StartLabel2;

    public GameObject teamPowerLayer;
    public GameObject enemyPowerLayer;

    public UILabel teamPowerLabel;
    public UILabel enemyPowerLabel;

    /// <summary>
    /// Must be set, normally through setStageInfo, before any entry, guide or raid method runs,
    /// because they dereference it without checking.
    /// </summary>
    public StageInfo stageInfo;
    /// <summary>
    /// The step that runs after the inventory checks pass. StartBattle, StartBattleBuddy and
    /// startRaid each overwrite it, so the most recent entry method decides what happens.
    /// </summary>
    private System.Action next;
    /// <summary>
    /// Only _isFree sets this, and only to true. Once set, it stays true for the life of the
    /// component.
    /// </summary>
    private bool is_free = false;
    /// <summary>
    /// Stays null until Start calls getFriends. Afterwards it points at whichever helper panel was
    /// chosen last.
    /// </summary>
    private SelectHelperController helperController;
    /// <summary>
    /// A null value locks the stage: setStageInfo then shows DisableButton instead of OKButton.
    /// Several methods reload this from the manager before they use it.
    /// </summary>
    private UserStageInfo userStageInfo = null;
    /// <summary>
    /// Kept so that OnEnable can reapply the drop target when DropTargetInfoLayer is already
    /// visible.
    /// </summary>
    private TMB dropInfo = null;
    /// <summary>
    /// Set by _checkGuide to the first content-open entry that has a matching handler. loadGuide
    /// reads its REL_PREFAB.
    /// </summary>
    private ContentOpenInfo levelOpen;

    /// <summary>
    /// Unity calls OnEnable before Start, so on the first enable these listeners are not yet
    /// registered and helperController is still null. All handlers are tied to this gameObject.
    /// </summary>
    void Start () {
        // 베이스 캠프 정보 세팅
        MainDataManager.GetUnionSkillManager().AddListener(BaseCampManager.BaseCampEvent.MyBaseCampChanged, base.gameObject, new BaseCampManager.BaseCampEventHandler(SetUserBaseCamp));
        // Whenever these manager events fire, the raid label, start label and team power are
        // refreshed.
        MainDataManager.GetEquipCharManager().B(MainDataManager.MESSAGE_LIST.MESSENCE_UPDATE, base.gameObject, new MEB.YBB(SetRaidInfo));
        MainDataManager.GetEquipCharManager().B(Datas.MainData.TRY_COUNT_RESET_COMPLETE, base.gameObject, new MEB.YBB(SetStartInfo));
        MainDataManager.GetBattleManager().B(A.TBB.HZ.J, base.gameObject, new A.TBB.IZ(setTeamPower));
        // Makes the friend panel the default helper source.
        getFriends();
    }
    /// <summary>
    /// Branches on the screen type. "STAGE" populates the popup. "STAGE_LIST" and "LOBBY" destroy
    /// it, and "LOBBY" also resets the lobby layer.
    /// </summary>
    void OnEnable() {
        string type = MainDataManager.GetEquipCharManager().goc();

        if (type == "STAGE") {
            // The stage comes from git(goh()). User data is read inside the callback of B(THEME,
            // ...), so setStageInfo runs only after that call completes.
            var stageInfo_ = MainDataManager.GetQuestManager().git(MainDataManager.GetEquipCharManager().goh());
            MainDataManager.GetEquipCharManager().B(stageInfo_.THEME, (MEB.ZBB)delegate(VLB ret) {
                var userStageInfo_ = MainDataManager.GetEquipCharManager().B(stageInfo_.THEME, stageInfo_.STAGE);

                setStageInfo(stageInfo_, userStageInfo_);
            });
        }

        if (type == "STAGE_LIST") {
            closeStageInfoPopup();
        }
        
        if (type == "LOBBY") {
            closeStageInfoPopup();
            
            GameObject.Find ("00_Common").GetComponent<MenuController>().setLobbyLayerInit();
        }

        MainDataManager.GetEquipCharManager().IB(string.Empty);
        
        // loadGuide names its spawned tutorial "TutorialManager", so both power layers stay hidden
        // while a guide from this popup is alive.
        if( GameObject.Find( "TutorialManager" ) != null )
        {
            if( teamPowerLayer != null )
                teamPowerLayer.SetActive( false );
            
            if( enemyPowerLayer != null )
                enemyPowerLayer.SetActive( false );
        }
        else
        {
            teamPowerLayer.SetActive( true );
            enemyPowerLayer.SetActive( true );
        }
        
        // Refreshes team power on every enable, not only when the battle manager event fires.
        setTeamPower();
        
        // Restores the last target passed to setDropTargetInfo, because the layer controller
        // receives it only through on_change_target.
        if (DropTargetInfoLayer.activeSelf) {
            setDropTargetInfo (dropInfo);
        }

        // 베이스 캠프 정보 세팅
        SetUserBaseCamp();

    }

    /// <summary>
    /// Resets the buddy slot to its placeholder, so a reopened popup does not show the previous
    /// helper.
    /// </summary>
    void OnDisable() {
        selectedHero(null);
    }

    /// <summary>
    /// Handler for helper selection. A null unit shows the default photo and the default text;
    /// otherwise the label shows the hero sprite and the helper's USER_NAME.
    /// </summary>
    void selectedHero(UnitInfo ui) {

        if (ui == null) {
            buddyDefaultPhotoObject.SetActive(true);
            buddyHeroHeadSprite.gameObject.SetActive(false);
            buddyTextLabel.gameObject.SetActive(false);

            buddyTextLabel.text = MR.B("친구 영웅 추가");
            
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
    /// Callback on a VLB result. A true RESULT marks the stage free and zeroes both cost labels.
    /// Otherwise it writes the real ticket and raid costs.
    /// </summary>
    private void _isFree(VLB result) {
        if (result.RESULT) {
            is_free = true;

            ticketCostLabel.text = "0";
            ticketCostLabel2.text = "0";
        }
        else {
            RaidLabel.text = stageInfo.RAID_TICKET_COST.ToString();
            ticketCostLabel.text = stageInfo.TICKET_COST + "";
            
            ticketCostLabel2.text = stageInfo.TICKET_COST + "";
        }
    }

    /// <summary>
    /// Needs both helper controllers, both grids and all buttons assigned. It ends by refreshing
    /// the start label and checking the guide, so it is the one entry that fully redraws the popup.
    /// </summary>
    public void setStageInfo(StageInfo stageInfo, UserStageInfo userStageInfo){
        this.stageInfo = stageInfo;
        this.userStageInfo = userStageInfo;

        ticketCostLabel.text = stageInfo.TICKET_COST + "";
        ticketCostLabel2.text = stageInfo.TICKET_COST + "";
        if (stageLabel != null) {
            stageLabel.text = stageInfo.ThemeTitle + " - " + stageInfo.STAGE_NAME + "";
        }

        stageIndex.text = stageInfo.STAGE_NO;
        
        ThemeInfo themeInfo = stageInfo.GetTheme();

        // Only ELITE themes with user data depend on whether the previous theme (PRE_THEME) is
        // cleared. Every other theme counts as enabled.
        bool isEnable = true;
        if (themeInfo.THEME_TYPE == "ELITE" && userStageInfo != null) {
            StageClearInfo t = MainDataManager.GetEquipCharManager ().gon (themeInfo.PRE_THEME);
            isEnable = t.IS_CLEAR;
        }
        
        // A SPECIAL theme leaves all three buttons exactly as they were.
        if (themeInfo.THEME_TYPE == "SPECIAL") {
        }
        else if(isEnable) {
            DisableButton.SetActive(userStageInfo == null);
            EliteDisableButton.SetActive (false);
            OKButton.SetActive(!(userStageInfo == null));
        }
        else {
            // For example, an ELITE stage whose PRE_THEME is not cleared shows only
            // EliteDisableButton, with the placeholder replaced by that previous theme's TITLE.
            EliteDisableButton.SetActive (true);
            ThemeInfo theme = MainDataManager.GetQuestManager().C(themeInfo.PRE_THEME);
            
            EliteDisableButton.transform.Find("Label").GetComponent<UILabel>().text = MR.B("일반 던전[_NAME_]을 완료하세요").Replace("_NAME_", theme.TITLE);
            
            DisableButton.SetActive (false);
            OKButton.SetActive (false);
        }

        // The cost labels are rewritten after the earlier assignment so that a free stage always
        // shows "0", whatever was written above.
        if (is_free) {
            ticketCostLabel.text = "0";
            ticketCostLabel2.text = "0";
        }
        else {
            ticketCostLabel.text = stageInfo.TICKET_COST + "";
            ticketCostLabel2.text = stageInfo.TICKET_COST + "";
        }

        RaidLabel.text = stageInfo.RAID_TICKET_COST.ToString();

		// Stores the same keys again in __startBatle just before entry, so both the popup and the
		// entry path leave them pointing at this stage.
		GameCore.PlayerPrefsUtil.SetInt("BATTLE_STAGE", stageInfo.STAGE, false);
		GameCore.PlayerPrefsUtil.SetInt("BATTLE_THEME", stageInfo.THEME, false);

        //선택 정보 갱신되도록
        rightBaseCampRoot.SendMessage ("setStageCampInfo", stageInfo.STAGE_SEQ);

        helperFriendController.addEventHandler (selectedHero);
        helperFriendController.setStageInfo ();
        
        helperSidekickController.addEventHandler (selectedHero);
        helperSidekickController.setStageInfo ();
        
        //몬스터 그릇 데이터 업데이트
        setStageMonster();

        //보상 정보
        setRewardList();
        
        SetRaidInfo ();
        SetStartInfo ();
        
        checkGuide ();
    }
    
    private void SetRaidInfo() {
    }
    
    /// <summary>
    /// Reloads user data first, because a reset or a finished battle changes TRY_CNT. The label
    /// shows remaining tries out of the maximum only when MAX_TRY_CNT is above 0.
    /// </summary>
    private void SetStartInfo() {
        userStageInfo = MainDataManager.GetEquipCharManager ().B (stageInfo.THEME, stageInfo.STAGE);
        
        if (stageInfo.MAX_TRY_CNT > 0) {
            int tryCnt = (userStageInfo == null) ? 0 : userStageInfo.TRY_CNT;
            // _MAX_TRY_CNT_ is replaced first because it contains _TRY_CNT_ as a substring; the
            // reverse order would corrupt the max token. For example, MAX_TRY_CNT 3 and TRY_CNT 1
            // produce 2 remaining and 3 as the maximum.
            StartLabel.text = MR.B("준비완료(_TRY_CNT_/_MAX_TRY_CNT_)").Replace ("_MAX_TRY_CNT_", stageInfo.MAX_TRY_CNT.ToString ()).Replace ("_TRY_CNT_", (stageInfo.MAX_TRY_CNT - tryCnt).ToString ());
        }
        else {
            StartLabel.text = MR.B("준비완료");
        }
    }

	/// <summary>
	/// Builds the enemy lineup asynchronously from the quest manager's wave lists. Each inner list
	/// is one wave of units.
	/// </summary>
	private void setStageMonster(){
		MainDataManager.GetQuestManager().B(stageInfo.STAGE, (wave_list) => {
            Dictionary<int, UnitInfo> unitMap = new Dictionary<int, UnitInfo>();

            int totalPower = 0;
			UnitInfo boss = null;
			foreach(List<UnitInfo> unitInfos in wave_list){
				foreach(UnitInfo ui in unitInfos){
					if(ui.BOSS_YN == "Y"){
						boss = ui;
					}
                    // Units are keyed by HERO_IDX, so a hero that appears in several waves shows
                    // once, and the last occurrence wins.
                    unitMap[ui.HERO_IDX] = ui;
                    totalPower += ui.POWER;
				}
            }
            // Reinserting the boss after the loop makes the boss entry win over any non-boss unit
            // with the same HERO_IDX.
            if(boss != null){
                unitMap[boss.HERO_IDX] = boss;
            }
            
      		ZH.NGUITools.DestroyChildren(StageMonsterGrid);

            List<UnitInfo> list = new List<UnitInfo>();
            foreach(KeyValuePair<int, UnitInfo> kv in unitMap) {
                list.Add(kv.Value);
            }
            // The sort key puts bosses first, with prefix 0 against 1, then orders by HERO_IDX
            // padded to six digits, so the string order matches numeric order up to 999999. For
            // example, boss 12 becomes Monster_0_000012 and normal unit 5 becomes
            // Monster_1_000005, so the boss sorts first.
            list.Sort((unit1, unit2) => {
                string a = "Monster_" + (unit1.BOSS_YN == "Y" ? "0" : "1") + "_" + unit1.HERO_IDX.ToString("000000");
                string b = "Monster_" + (unit2.BOSS_YN == "Y" ? "0" : "1") + "_" + unit2.HERO_IDX.ToString("000000");
                
                return a.CompareTo(b);
            });
      		int listIdx = 0;
      		foreach(UnitInfo unit in list){
				GameObject monster = (GameObject)GameObject.Instantiate(StageMonsterPrefab);
				monster.transform.parent = StageMonsterGrid.transform;
				monster.transform.localScale = new Vector3(1f, 1f, 1f);
				// Cells are placed by hand at cellWidth times the index, with no grid Reposition
				// call here.
				monster.transform.localPosition = new Vector3(StageMonsterGrid.cellWidth*listIdx, 0f, -10f);
				monster.GetComponent<HeroSimpleController>().setHeroInfo(unit.HERO_IDX, unit.JOB_IDX, unit.RANK);
				monster.GetComponent<HeroSimpleController>().setBossLayer(unit.BOSS_YN == "Y");
				monster.name = "Monster_"+(unit.BOSS_YN == "Y" ? "0" : "1")+"_"+listIdx.ToString("000");
				listIdx++;
			}

			// totalPower adds up every unit, including duplicates removed above, and integer
			// division averages it per wave. For example, waves of 1000 and 1500 give 2500 / 2 =
			// 1250, which "n0" shows with a group separator.
			totalPower = totalPower / wave_list.Count;
            enemyPowerLabel.text = totalPower.ToString("n0");
        });
    }

    private void selectSlot (MemberSlotController selectedMsc) {
        selectedMsc.GetComponent<UICheckbox> ().isChecked = false;
    }

    /// <summary>
    /// Rewards with GRADE 5 are skipped. The rest are de-duplicated by REWARD_TYPE plus
    /// REWARD_VALUE, so two entries for the same hero show one icon.
    /// </summary>
    public void setRewardList() {
        List<RewardInfo> rewardList = new List<RewardInfo>();

        List<MLB> rewards = MainDataManager.GetStageManager ().ghk (stageInfo.STAGE_SEQ);

        foreach (MLB mr in rewards) {
            if (mr.GRADE == 5) {
                continue;
            }

            RewardInfo mi = new RewardInfo();
            mi.REWARD_TYPE = mr.REWARD_TYPE;
            mi.REWARD_VALUE = mr.REWARD_VALUE;
            mi.REWARD_CNT = mr.REWARD_CNT;
            rewardList.Add(mi);
        }

        clearReward();

        HashSet<string> set = new HashSet<string>();
        RewardGrid.repositionNow = true;
        int i = 0;
        // Only HERO, ESSENCE, ITEM and ACCESSORY get icons. Any other type is skipped without
        // advancing i, so there are no gaps in positions or names.
        foreach (RewardInfo team in rewardList) {
            string key = team.REWARD_TYPE + "_" + team.REWARD_VALUE;

            if (set.Contains(key)) {
                continue;
            }

            bool r = set.Add(key);

            if (team.REWARD_TYPE.Equals("HERO")) {
                GameObject btn = (GameObject)GameObject.Instantiate(RewardMonsterPrefab);
                btn.transform.parent = RewardGrid.transform;
                btn.transform.localScale = new Vector3(1f, 1f, 1f);
                btn.transform.localPosition = new Vector3(RewardGrid.cellWidth * i, 0f, 1f);

                btn.GetComponent<HeroSimpleController>().setHeroInfo(team.REWARD_VALUE, 0, team.REWARD_CNT);
                btn.name = "Reward_" + form(i);
                i++;
            }
            else if (team.REWARD_TYPE.Equals("ESSENCE")) {
                GameObject btn = (GameObject)GameObject.Instantiate(RewardEssencePrefab);
                btn.transform.parent = RewardGrid.transform;
                btn.transform.localScale = new Vector3(1f, 1f, 1f);
                btn.transform.localPosition = new Vector3(RewardGrid.cellWidth * i, 0f, 1f);

                btn.GetComponent<EssenceSimpleController>().setEssenceInfo(team.REWARD_VALUE);
                btn.name = "Reward_" + form(i);
                i++;
            }
            else if (team.REWARD_TYPE.Equals("ITEM")) {
                // ITEM and ACCESSORY reuse the essence prefab and differ only in which
                // EssenceSimpleController setter they call.
                GameObject btn = (GameObject)GameObject.Instantiate(RewardEssencePrefab);
                btn.transform.parent = RewardGrid.transform;
                btn.transform.localScale = new Vector3(1f, 1f, 1f);
                btn.transform.localPosition = new Vector3(RewardGrid.cellWidth * i, 0f, 1f);
                
                btn.GetComponent<EssenceSimpleController>().setItemInfo(team.REWARD_VALUE);
                btn.name = "Reward_" + form(i);
                i++;
            }
            else if (team.REWARD_TYPE.Equals("ACCESSORY")) {
                GameObject btn = (GameObject)GameObject.Instantiate(RewardEssencePrefab);
                btn.transform.parent = RewardGrid.transform;
                btn.transform.localScale = new Vector3(1f, 1f, 1f);
                btn.transform.localPosition = new Vector3(RewardGrid.cellWidth * i, 0f, 1f);
                
                btn.GetComponent<EssenceSimpleController>().setAccessoryInfo(team.REWARD_VALUE);
                btn.name = "Reward_" + form(i);
                i++;
            }
        }
        // Called after all children exist. repositionNow was already set above, so the grid lays
        // out the new icons.
        RewardGrid.Reposition();
    }

    /// <summary>
    /// Pads to at least two digits, so 3 becomes "03" while 100 stays "100". This keeps reward
    /// names sorting in order up to 99.
    /// </summary>
    string form(int idx) {
        return idx.ToString("00");
    }

    void clearReward() {
        ZH.NGUITools.DestroyChildren(RewardGrid);
    }

    /// <summary>
    /// Uses the same try-limit check as StartBattle, but a reset confirmation calls doEliteEnter
    /// and no VIP-level hint is shown. When it passes, the buddy flow only opens buddyLayer.
    /// </summary>
    public void StartBattleBuddy () {
        userStageInfo = MainDataManager.GetEquipCharManager().B (stageInfo.THEME, stageInfo.STAGE);

        //일반 던젼이 아니고, 일일 입장 제한이 있고, 일일 입장을 모두 사용했을 경우. 
        if (stageInfo.MAX_TRY_CNT > 0) {
            if (stageInfo.MAX_TRY_CNT <= userStageInfo.TRY_CNT) {
                //VIP 체크.
                UserAccount um = MainDataManager.GetEquipCharManager().gmn();
                Dictionary<string, GradeValueInfo> buyInfo = MainDataManager.GetStageManager().ghn(um.VIP_LV);
                
                int totalReset = 0;
                if (buyInfo != null && buyInfo.ContainsKey("ELITERESET_0")) {
                    var o = buyInfo["ELITERESET_0"];
                    totalReset = totalReset + o.INT_VALUE;
                }
                
                if (totalReset > userStageInfo.RESET_CNT) {
                    GameObject.Find ("00_Common").GetComponent<MainViewController>().confirm( MR.B("_GEM_ 보석을 사용하여 도전 기회를 리셋하시겠습니까?").Replace ("_GEM_", "20"), doEliteEnter );
                }
                else {
                    MainViewController.ToastAlert(MR.B ("오늘의 도전 기회를 모두 사용했습니다. "));
                }
                return;
            }
        }
        next = () => { _friendStartBattle (); };
        checkInventoryCondition ();
    }
    
    /// <summary>
    /// Checks only the ticket count before showing the buddy layer. The actual entry happens later
    /// through the other start methods.
    /// </summary>
    public void _friendStartBattle () {
        UserInfo um = MainDataManager.GetEquipCharManager ().gmp ();
        if (um.TICKET < stageInfo.TICKET_COST) {
            MainViewController.ToastAlert(MR.B("티켓이 부족합니다."));
            return;
        }
        buddyLayer.SetActive( true );
    }
    
    /// <summary>
    /// For example, with MAX_TRY_CNT 3, TRY_CNT 3, an ELITERESET_0 value of 2 and RESET_CNT 1, the
    /// check 2 &gt; 1 offers a paid reset. With RESET_CNT 2 it shows a toast instead. Either way it
    /// returns before any inventory check.
    /// </summary>
    public void StartBattle() {
        userStageInfo = MainDataManager.GetEquipCharManager().B (stageInfo.THEME, stageInfo.STAGE);

        //일반 던젼이 아니고, 일일 입장 제한이 있고, 일일 입장을 모두 사용했을 경우. 
        if (stageInfo.MAX_TRY_CNT > 0) {
            if (stageInfo.MAX_TRY_CNT <= userStageInfo.TRY_CNT) {
                //VIP 체크.
                UserAccount um = MainDataManager.GetEquipCharManager().gmn();
                Dictionary<string, GradeValueInfo> buyInfo = MainDataManager.GetStageManager().ghn(um.VIP_LV);

                int totalReset = 0;
                int usedGem = 0;
                if (buyInfo != null && buyInfo.ContainsKey("ELITERESET_0")) {
                    var o = buyInfo["ELITERESET_0"];
                    totalReset = totalReset + o.INT_VALUE;
                    usedGem = o.INT_VALUE;
                }
				
                if (totalReset > userStageInfo.RESET_CNT) {
                    GameObject.Find ("00_Common").GetComponent<MainViewController>().confirm( MR.B("_GEM_ 보석을 사용하여 도전 기회를 리셋하시겠습니까?").Replace ("_GEM_", "20"), DoEnter );
                }
                else {
                    // Asks the stage manager for the VIP level that raises ELITERESET_0 above the
                    // current value. The hint line is added only when that level is above the
                    // player's own.
                    int nextCheckVipLv = MainDataManager.GetStageManager().B("ELITERESET_0", usedGem, um.VIP_LV);
                    string vipMsg = MR.B("오늘의 도전 기회를 모두 사용했습니다. ");
                    
                    string nextVipMsg = "";
                    if (nextCheckVipLv > um.VIP_LV) {
                        nextVipMsg = "\n" + MR.B("VIP _VIP_LV_레벨에서 추가 리셋기회를 얻을 수 있습니다.").Replace("_VIP_LV_", nextCheckVipLv.ToString());
                    }
                    
                    MainViewController.ToastAlert(vipMsg + nextVipMsg);
                }
                return;
            }
        }
        next = () => { _startBattle (); };
        checkInventoryCondition ();
    }

    /// <summary>
    /// Warns when the list from gls() plus one would reach UNIT_COUNT. For example, 49 units with
    /// UNIT_COUNT 50 gives 50 &gt;= 50, so the popup shows. Confirming continues to the item check;
    /// declining stops the chain.
    /// </summary>
    private void checkInventoryCondition() {
        UserInfo um = MainDataManager.GetEquipCharManager ().gmp ();
        List<UnitInfo> sendUnits = MainDataManager.GetBattleManager().gls();

        if (sendUnits.Count + 1 >= um.UNIT_COUNT) {
            showHeroInvenAlert();
        } else {
            checkItemInventoryCondition();
        }
    }

    void showHeroInvenAlert() {
        GameObject.Find ("00_Common").GetComponent<MainViewController>().showCheckHeroInvenPopup(doYes, doNo);
    }

    public void doYes() {
        checkItemInventoryCondition();
    }
    
    public void doNo() {
    }
    
    /// <summary>
    /// The same one-more rule, applied to the item count from M() and ITEM_COUNT. It calls next, so
    /// it is reached only after an entry method has stored next.
    /// </summary>
    void checkItemInventoryCondition() {
        UserInfo um = MainDataManager.GetEquipCharManager ().gmp ();
        int userItemCount = MainDataManager.GetBattleManager().M();

        if (userItemCount + 1 >= um.ITEM_COUNT) {
            showItemInvenAlert();
        } else {
            next();
        }
    }

    void showItemInvenAlert() {
        GameObject.Find ("00_Common").GetComponent<MainViewController>().showCheckItemInvenPopup(delegate() { doItemYes(); }, delegate() { doItemNo(); });
    }

    public void doItemYes() {
        next();
    }
    
    public void doItemNo() {
    }

    /// <summary>
    /// The ticket check repeats here because the inventory popups can delay this step. A sidekick
    /// costs gold first; a friend helper, or no helper, goes straight to entry.
    /// </summary>
    public void _startBattle() {
        UserInfo um = MainDataManager.GetEquipCharManager ().gmp ();
        if (um.TICKET < stageInfo.TICKET_COST) {
            MainViewController.ToastAlert(MR.B("티켓이 부족합니다."));
            return;
        }
        
        if(helperController.getHelper() != null) {
            if (helper_type == "SIDEKICK") {
                useSideKick();
            }
            else {
                cb_startBattle();
            }
        }
        else {
            cb_startBattle();
        }
    }

	/// <summary>
	/// The gold amount comes from the stage manager's sidekickUseGold. When JR.B(type, cnt) returns
	/// false, the toast text also comes from JR.B and entry stops.
	/// </summary>
	private void useSideKick() {
		string type = "GOLD";
		int cnt = MainDataManager.GetStageManager().cjf.sidekickUseGold;
		if(!JR.B(type, cnt)){
			MainViewController.ToastAlert(JR.B(type));
			return;
		}

		MainDataManager.GetLeagueManager().B(helperController.getHelper().USER_SEQ, new System.Action<VLB>(cbSidekickReward));
	}

	/// <summary>
	/// Only a successful RESULT hands the helper to the battle manager and continues to entry. A
	/// failure shows an alert and leaves the popup as it is.
	/// </summary>
	private void cbSidekickReward(VLB result) {
		if(!result.RESULT){
			GameObject.Find ("00_Common").GetComponent<MainViewController>().alert(MR.B("친구를 데려가는 중 오류가 발생했습니다."));
			return;
		}

		MainDataManager.GetBattleManager().D(helperController.getHelper());
		cb_startBattle();
	}
    
    /// <summary>
    /// The battle type and helper are passed to the league manager before the entry request.
    /// initHelper runs right after issuing the request, not in its callback, so the selection is
    /// already cleared when __startBatle runs.
    /// </summary>
    private void cb_startBattle() {
        MainDataManager.GetLeagueManager().B(EU.BattleType.stage);
        MainDataManager.GetLeagueManager().C(helperController.getHelper());
        MainDataManager.GetLeagueManager().B(helperController.getHelper());

		MainDataManager.GetLeagueManager().C(stageInfo.THEME, stageInfo.STAGE, __startBatle);
        
        // 버디 선택 지움.
        helperController.initHelper();
    }
    
    /// <summary>
    /// Passes the method group _startBattle, which resolves to the VLB overload below, so the
    /// parameterless _startBattle is not called again here.
    /// </summary>
    private void __startBatle() {
		GameCore.PlayerPrefsUtil.SetInt("BATTLE_STAGE", stageInfo.STAGE, false);
		GameCore.PlayerPrefsUtil.SetInt("BATTLE_THEME", stageInfo.THEME, false);
        
        MainDataManager.GetQuestManager().D (stageInfo.THEME, stageInfo.STAGE, _startBattle);
    }

    /// <summary>
    /// Hides buddyLayer on both outcomes. Only a true RESULT forwards RESULT_CODE, posts the
    /// MEB.VBB.C message and asks SceneManager to change scene.
    /// </summary>
    void _startBattle(VLB result) {
        buddyLayer.SetActive( false );

        if(!result.RESULT) {
            //스테이지 진입 에러. 대부분 귀환 티켓과 일일 모험 리셋횟수 문제.
            GameObject.Find ("00_Common").GetComponent<MainViewController>().alert(MR.B("스테이지 진입시 오류가 발생했습니다. 티켓이 모자를 수 있습니다."));
            return;
        }
        
        MainDataManager.GetLeagueManager().G(result.RESULT_CODE);
        MainDataManager.GetEquipCharManager().B(MEB.VBB.C);
        GameObject.Find("SceneManager").SendMessage("ChangeScene");
    }

    /// <summary>
    /// Destroys the whole popup object, not just this component, so OnDisable runs and the buddy
    /// slot is reset.
    /// </summary>
    void closeStageInfoPopup() {
    
        Destroy(this.gameObject);
    }

    public void setTeamButton(bool btn_enable) {
        this.btn_enable = btn_enable;
        TeamBtnLayer.SetActive(btn_enable);
    }

    /// <summary>
    /// Activates the layer before handing over the target, and remembers it for OnEnable.
    /// </summary>
    public void setDropTargetInfo(TMB dropInfo) {
        DropTargetInfoLayer.SetActive(true);
        DropTargetInfoLayer.GetComponent<DropTargetInfoController>().on_change_target(dropInfo);
        this.dropInfo = dropInfo;
    }

    void showTeam() {
        if (!btn_enable) {
            return;
        }
        GameObject.Find ("00_Common").GetComponent<MenuController>().setTeamLayerFromStage ();
    }

    void showRune() {
        GameObject runeLayer = GameObject.Find("03_Center_PopUp/Popup_Rune");
        runeLayer.SetActive(true);
    }
    
    void OpenCampPopup() {
        GameObject.Find ("00_Common").GetComponent<MenuController>().setCampLayer ();
    }
    
    
    void SetUserBaseCamp() {
    }

    /// <summary>
    /// Unlike battle, a used-up daily limit offers no reset here. A sweep also requires GRADE to
    /// equal the string "4" and enough tickets before the inventory checks run.
    /// </summary>
    private void startRaid() {

        userStageInfo = MainDataManager.GetEquipCharManager ().B (stageInfo.THEME, stageInfo.STAGE);
        
        //일반 던젼이 아니고, 일일 입장 제한이 있고, 일일 입장을 모두 사용했을 경우. 
        if (stageInfo.MAX_TRY_CNT > 0) {
            if (stageInfo.MAX_TRY_CNT <= userStageInfo.TRY_CNT) {
                MainViewController.ToastAlert(MR.B ("오늘의 도전 기회를 모두 사용했습니다."));
                return;
            }
        }

        if (userStageInfo.GRADE != "4") {
            MainViewController.ToastAlert(MR.B ("모험을 A+로 클리어해야 소탕이 가능합니다."));
            return;
        }
        
        UserInfo um = MainDataManager.GetEquipCharManager ().gmp ();
        if (um.TICKET < stageInfo.TICKET_COST) {
            MainViewController.ToastAlert(MR.B("모험 티켓이 부족합니다."));
            return;
        }

        next = () => { _startRaid (); };
        checkInventoryCondition ();
    }

    /// <summary>
    /// Opens the raid result popup as a child of this popup when the essence count covers
    /// RAID_TICKET_COST. Otherwise VIP players (VIP_LV above 0) get a confirmation that opens the
    /// same popup with true, and everyone else gets a toast.
    /// </summary>
    private void _startRaid() {

        UserEssence ubi = MainDataManager.GetEquipCharManager ().gmv ();
        if (ubi.CNT >= stageInfo.RAID_TICKET_COST) {
            GameObject popup = (GameObject)GameObject.Instantiate(Resources.Load("Popup/Popup_RaidResult", typeof(GameObject)));
            popup.transform.parent = this.gameObject.transform;
            popup.transform.localPosition = new Vector3(0f, 0f, -50000f);
            popup.transform.localScale = new Vector3(1f, 1f, 1f);
            popup.GetComponent<RaidResultController> ().setRaidStageInfo(stageInfo, false);
        }
        else {
            UserAccount um = MainDataManager.GetEquipCharManager ().gmn ();
            if (um.VIP_LV > 0) {
                GameObject.Find ("00_Common").GetComponent<MainViewController>().confirm( MR.B("소탕 티켓이 부족합니다. 보석 1개를 사용하여 소탕을 시작하시겠습니까?"), ()=>{
                    GameObject popup = (GameObject)GameObject.Instantiate(Resources.Load("Popup/Popup_RaidResult", typeof(GameObject)));
                    popup.transform.parent = this.gameObject.transform;
                    popup.transform.localPosition = new Vector3(0f, 0f, -50000f);
                    popup.transform.localScale = new Vector3(1f, 1f, 1f);
                    popup.GetComponent<RaidResultController> ().setRaidStageInfo(stageInfo, true);
                });
            }
            else {
                MainViewController.ToastAlert (MR.B ("소탕 티켓이 부족합니다. VIP 등급의 유저는 보석 1개로 소탕을 시작할 수 있습니다."));
            }
        }
    }

    /// <summary>
    /// Runs from Start's battle manager listener and from OnEnable. The label is null-checked, but
    /// the icon layers in SetHeroIcon are not.
    /// </summary>
    private void setTeamPower() {
        if (teamPowerLabel != null) {
            teamPowerLabel.text = MainDataManager.GetEquipCharManager ().god().ToString("n0");
        }        
        SetHeroIcon();
    }

    /// <summary>
    /// Both layers follow the same gkc() value, so they always show or hide together.
    /// </summary>
    private void SetHeroIcon() {
        HeroNewIconLayer.SetActive(MainDataManager.GetBattleManager ().gkc ());
        SkillUPLayer.SetActive(MainDataManager.GetBattleManager ().gkc ());
    }
    
    /// <summary>
    /// A gjm() value of -1 triggers a request through ToolManager.B, whose callback passes the
    /// stage number on. Otherwise the cached number is used at once.
    /// </summary>
    private void checkGuide() {        
        if (stageInfo == null)
            return;
        
        int last_guide_stage = MainDataManager.GetToolManager ().gjm ();
        if (last_guide_stage == -1) {
            MainDataManager.GetToolManager().B((_last_guide_stage) => {
                _checkGuide(_last_guide_stage);
            });
        }
        else {
            _checkGuide(last_guide_stage);
        }
    }
    
    /// <summary>
    /// Does nothing when the recorded stage is at or past this one. For example, a recorded 5 with
    /// STAGE 5 returns, while STAGE 6 continues. It proceeds only when the user's GRADE is empty.
    /// </summary>
    private void _checkGuide(int last_guide_stage) {
        if (last_guide_stage >= stageInfo.STAGE) {
            return;
        }
        
        // 3-9. 가이드가 필요한 가이드 추출 및 튜토리얼 생성
        if (userStageInfo == null) {
            userStageInfo = MainDataManager.GetEquipCharManager ().B (stageInfo.THEME, stageInfo.STAGE);
        }
        
        if (userStageInfo != null) {
            var notCalearYn = userStageInfo.GRADE == string.Empty;
            
            if (notCalearYn)
            {
                System.Action needGuide = null;
                List<ContentOpenInfo> openCtrls = MainDataManager.GetStageManager().ghx(stageInfo.STAGE);
                
                // Entries with an empty REL_PREFAB or an unlisted OPEN_TYPE are skipped. The first
                // matching entry ends the loop and becomes levelOpen.
                foreach (ContentOpenInfo ctrlOpen in openCtrls)
                {
                    if(ctrlOpen.REL_PREFAB == string.Empty)
                        continue;

                    switch (ctrlOpen.OPEN_TYPE)
                    {
                        case "SKILL_POINT":
                            needGuide = checkSkillUp;
                            break;
                        
                        case "JOB_CHANGE":
                            needGuide = checkJobChange;
                            break;

                        case "EQUIP":
                            needGuide = checkEquip;
                            break;
                        
                        case "CAMP_INSTALL":
                            needGuide = checkCamp;
                            break;
                            
                        case "BUILDUP":
                            needGuide = checkBuildUp;
                            break;

                        case "RANKUP":
                            needGuide = checkRankUp;
                            break;

                        case "ELITE":
                        case "INFINITE":
                        case "ARENA":
                        case "STAGE":
                            needGuide = loadGuide;
                            break;
                    }

                    if (needGuide != null) {
                        levelOpen = ctrlOpen;
                        break;
                    }
                }
                
                // The guide stage is recorded before the check runs, whether or not that check
                // ends up loading a guide.
                if (levelOpen != null) {
                    MainDataManager.GetToolManager().B(stageInfo.STAGE, levelOpen.REL_PREFAB);
                }
                
                if (needGuide != null)
                {
                    needGuide();
                }
            }
        }
    }
    
    /// <summary>
    /// Loads the guide if any unit still has unspent LEFT_SKILL_POINT.
    /// </summary>
    private void checkSkillUp() {
        var units = MainDataManager.GetBattleManager ().gmd ();
        foreach (UnitInfo ui in units) {
            if (ui.LEFT_SKILL_POINT > 0) {
                loadGuide ();
                break;
            }
        }
    }
    
    /// <summary>
    /// For themes below 2, a rank 2 or higher unit under level 10 with a tier below 2 is enough.
    /// From theme 2 on, the unit must be level 10 or higher and the player needs at least 5000
    /// gold. For example, theme 1 with a rank 2, level 8, tier 1 unit loads the guide.
    /// </summary>
    private void checkJobChange() {
        UserInfo um = MainDataManager.GetEquipCharManager ().gmp ();
        var units = MainDataManager.GetBattleManager ().gmd ();
        foreach (UnitInfo ui in units) {
            if (stageInfo.THEME < 2) {
                if (ui.RANK >= 2 && ui.LEVEL < 10 && ui.JOB.TIER < 2) {  //랭크업에서 넘어가는 케이스면 바로 튜토 열어준다.
                    loadGuide ();
                    break;
                }
            }
            
            if (stageInfo.THEME >= 2) {
                if (ui.RANK >= 2 && ui.LEVEL >= 10 && ui.JOB.TIER < 2 && um.GOLD >= 5000) {  //랭크업에서 넘어가는 케이스면 바로 튜토 열어준다.
                    loadGuide ();
                    break;
                }
            }
        }
    }
    
    /// <summary>
    /// Any equip with an OWNER_UNIT_SEQ ends the scan and blocks the guide. The guide loads only
    /// when no scanned equip has an owner and SR.B matched at least one unit-equip pair.
    /// </summary>
    private void checkEquip() {
        var isNotFull = true;
        var touchEquip = false;
        var equips = MainDataManager.GetBattleManager().gjq();
        
        foreach (var equip in equips) {
            if (equip.OWNER_UNIT_SEQ != 0) {
                isNotFull = false;
                break;
            }

            if (!touchEquip) {
                List<UnitInfo> units = MainDataManager.GetBattleManager().gmd();
                foreach (UnitInfo unit in units) {
                    if (SR.B(unit, equip)) {
                        touchEquip = true;
                        break;
                    }
                }
            }
        }

        if (isNotFull && touchEquip) {
            loadGuide ();
        }
    }

    /// <summary>
    /// Loads the guide whenever the base camp STATUS is anything other than "INSTALLED".
    /// </summary>
    private void checkCamp() {
        var rpi = MainDataManager.GetUnionSkillManager ().GetMyBaseCamp ();
        if (rpi.STATUS != "INSTALLED") {
            loadGuide ();
        }
    }
    
    /// <summary>
    /// Sets the flag before loading, so this guide runs at most once for as long as the stored
    /// value lasts.
    /// </summary>
    private void checkBuildUp() {
        if (string.IsNullOrEmpty(GameCore.PlayerPrefsUtil.GetString("DID_BUILDUP_GUIDE"))) {
            GameCore.PlayerPrefsUtil.SetString("DID_BUILDUP_GUIDE", "Y");
            loadGuide();
        }
    }
    
    /// <summary>
    /// Needs one unit at full BUILDUP_PT with RANK 2, and at least two units from gls() with
    /// ATTACK_TEAM 0, RARE 0 and RANK 2.
    /// </summary>
    private void checkRankUp() {
        bool notEmptyRankUp = false;
        List<UnitInfo> units = MainDataManager.GetBattleManager().gmd();
        foreach (UnitInfo unit in units) {
            if (unit.BUILDUP_PT == unit.BUILDUP_PT_MAX && unit.RANK == 2) {
                notEmptyRankUp = true;
                break;
            }
        }
        
        List<UnitInfo> rankUpUnits = MainDataManager.GetBattleManager ().gls();
        List<UnitInfo> rUU = rankUpUnits.FindAll(delegate(UnitInfo monster) {
            return monster.ATTACK_TEAM == 0 && monster.HERO.RARE == 0 && monster.RANK == 2;
        });

        if (notEmptyRankUp) {
            if (rUU.Count >= 2) {
                loadGuide ();
            }
        }
    }
    
    /// <summary>
    /// Loads the prefab from NewTutorial/Quest/ plus REL_PREFAB and names it TutorialManager. That
    /// name is what OnEnable looks for to hide the power layers.
    /// </summary>
    private void loadGuide() {
        if (levelOpen != null) {
            if (levelOpen.REL_PREFAB != string.Empty)
            {
                GameObject guide = (GameObject)Instantiate (Resources.Load ("NewTutorial/Quest/" + levelOpen.REL_PREFAB, typeof(GameObject)));
                guide.name = "TutorialManager";
            }
        }
    }
    
    /// <summary>
    /// Switches helper_type and helperController together with panel visibility. _startBattle
    /// relies on them matching.
    /// </summary>
    public void getFriends() {
        helper_type = "FRIEND";
        if (helperFriendController != null) {
            helperFriendController.gameObject.SetActive (true);
        }
        if (helperSidekickController != null) {
            helperSidekickController.gameObject.SetActive (false);
        }

        helperController = helperFriendController;
	}

	public void getSideKick() {
        helper_type = "SIDEKICK";
        if (helperFriendController != null) {
            helperFriendController.gameObject.SetActive (false);
        }
        if (helperSidekickController != null) {
            helperSidekickController.gameObject.SetActive (true);
        }

        helperController = helperSidekickController;
	}
    
    /// <summary>
    /// Checks the same 20 gems that the confirmation text names. On success it stores the returned
    /// UserStageInfo locally and in the manager, then redraws the remaining-tries label. It does
    /// not start the battle; the player has to press start again.
    /// </summary>
    void doEliteEnter () {
        UserInfo um = MainDataManager.GetEquipCharManager ().gmp ();
        if(um.GEM >= 20) {
            MainDataManager.GetQuestManager().B(stageInfo.STAGE, (us) => {
                userStageInfo = us;
                MainDataManager.GetEquipCharManager().B(stageInfo.STAGE, us);
                SetStartInfo ();
            });
        }
        else {
            MainViewController.ToastAlert(MR.B("리셋 비용이 부족합니다."));
        }
    }
    
    /// <summary>
    /// Same steps as doEliteEnter. StartBattle's reset confirmation uses this method, while
    /// StartBattleBuddy's uses doEliteEnter.
    /// </summary>
    void DoEnter () {
        UserInfo um = MainDataManager.GetEquipCharManager ().gmp ();
        if(um.GEM >= 20) {
            MainDataManager.GetQuestManager().B(stageInfo.STAGE, (us) => {
                userStageInfo = us;
                MainDataManager.GetEquipCharManager().B(stageInfo.STAGE, us);
                SetStartInfo ();
            });
        }
        else {
            MainViewController.ToastAlert(MR.B("리셋 비용이 부족합니다."));
        }
    }
}
