/*
 * Presents one drop source for an item and lets the player jump to it. setDropInfo stores the
 * source and a parent object, shows the child panel matching DROP_TYPE, fills its thumbnail and
 * two labels, and switches between a locked and an open layer depending on whether that content is
 * reachable. goDropLocation repeats the same reachability checks before opening a stage popup, a
 * shop or a menu layer, so it relies on setDropInfo having run first. Stage rewards pass through
 * _checkGuide, which may route through the menu instead of a popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DropInfoController : MonoBehaviour
{
    public GameObject ButtonLockedLayer;
    public GameObject OpenLayer;

    /// <summary>
    /// Parent for the popups created in goDropLocation and _checkGuide; both fields stay null until
    /// setDropInfo runs.
    /// </summary>
    private GameObject parentObject;
    private A.TMB drop_info;

    public void setDropInfo(A.TMB drop_info, GameObject parent, int z_idx)
    {
        this.parentObject = parent;
        this.drop_info = drop_info;
        GameObject detail_info = null;

        // Starts locked and each branch unlocks only when its check passes; a DROP_TYPE matching
        // no branch stays locked with no panel shown.
        setLockLayer(true);
        if (drop_info.DROP_TYPE == "STAGE_REWARD")
        {
            detail_info = this.gameObject.transform.FindChild("Stage").gameObject;

            A.StageClearInfo themeInfo = MainDataManager.GetEquipCharManager().gon(drop_info.DROP_PARENT_IDX);
            // Unlocked once the clear record for DROP_PARENT_IDX reaches the stage: STAGE 12 with
            // DROP_IDX 10 unlocks, DROP_IDX 13 stays locked, and a missing record stays locked.
            if (themeInfo != null && themeInfo.STAGE >= drop_info.DROP_IDX)
            {
                setLockLayer(false);
            }
        }
        if (drop_info.DROP_TYPE == "DAILY_STAGE_REWARD")
        {
            detail_info = this.gameObject.transform.FindChild("Stage").gameObject;

            bool dungeon_enter = MainDataManager.GetStageManager().gie("STAGE", drop_info.DROP_IDX);
            // Needs both gie to allow the stage and the drop's own ENTERABLE flag.
            setLockLayer(!(dungeon_enter && drop_info.ENTERABLE));
        }
        if (drop_info.DROP_TYPE == A.MarketInfo.BLACK_MARKET || drop_info.DROP_TYPE == A.MarketInfo.BADGE_MARKET)
        {
            // A closed market keeps the lock; otherwise the lock follows whether B reports the
            // item as visible in that market.
            if ((drop_info.DROP_TYPE == A.MarketInfo.BLACK_MARKET && !MainDataManager.GetStageManager().gie("MARKET", 1)) ||
                (drop_info.DROP_TYPE == A.MarketInfo.BADGE_MARKET && !MainDataManager.GetStageManager().gie("L_MARKET", 1)))
            {
                setLockLayer(true);
            }
            else
            {
                bool isVisible = MainDataManager.GetEquipCharManager().B(drop_info.DROP_TYPE, drop_info.DROP_ITEM_TYPE, drop_info.DROP_ITEM_IDX);
                setLockLayer(!isVisible || false);
            }

            detail_info = this.gameObject.transform.FindChild("Shop").gameObject;
        }

        if (drop_info.DROP_TYPE == "BOSS_REWARD")
        {
            detail_info = this.gameObject.transform.FindChild("Boss").gameObject;

            bool dungeon_enter = MainDataManager.GetStageManager().gie("STAGE", drop_info.DROP_IDX);
            setLockLayer(!dungeon_enter);
        }

        if (drop_info.DROP_TYPE == "INFINITE")
        {
            detail_info = this.gameObject.transform.FindChild("Infinite").gameObject;

            bool dungeon_enter = MainDataManager.GetStageManager().gie("INFINITE", 20000);
            setLockLayer(!dungeon_enter);
        }

        if (drop_info.DROP_TYPE == "LEAGUE_REWARD")
        {
            detail_info = this.gameObject.transform.FindChild("League").gameObject;

            bool dungeon_enter = MainDataManager.GetStageManager().gie("ARENA", 1);
            setLockLayer(!dungeon_enter);
        }

        if (drop_info.DROP_TYPE == "STORE_SUMMON")
        {
            detail_info = this.gameObject.transform.FindChild("Gacha").gameObject;
            setLockLayer(false);
        }

        // Achievements always show as locked, and goDropLocation takes no action for them.
        if (drop_info.DROP_TYPE == "ACHIEVEMENT")
        {
            detail_info = this.gameObject.transform.FindChild("Achievement").gameObject;
            setLockLayer(true);
        }

        // Every panel is expected to hold Thumbnail, Label_1 and Label_2 children.
        if(detail_info != null) {
            detail_info.SetActive(true);

            detail_info.transform.FindChild("Thumbnail").GetComponent<UISprite>().spriteName = drop_info.THUMBNAIL;
            detail_info.transform.FindChild("Label_1").GetComponent<UILabel>().text = drop_info.DROP1_NAME;
            detail_info.transform.FindChild("Label_2").GetComponent<UILabel>().text = drop_info.DROP2_NAME; // 설명 정보                
        }
    }

    /// <summary>
    /// The two layers are always set opposite to each other, and either one may be left unassigned.
    /// </summary>
    void setLockLayer(bool show)
    {
        if (ButtonLockedLayer != null) {
            ButtonLockedLayer.SetActive(show);
        }

        if (OpenLayer != null) {
            OpenLayer.SetActive(!show);
        }
    }

    void goDropLocation()
    {
        // Navigates only under the same clear-record condition setDropInfo used for unlocking.
        // When gjm returns -1, _checkGuide is handed to B as a callback; otherwise it runs at once
        // with that value.
        if(drop_info.DROP_TYPE == "STAGE_REWARD") {

            A.StageClearInfo themeInfo = MainDataManager.GetEquipCharManager().gon(drop_info.DROP_PARENT_IDX);
            if (themeInfo != null && themeInfo.STAGE >= drop_info.DROP_IDX)
            {
                int last_stage = MainDataManager.GetToolManager().gjm();
                if(last_stage == -1)
                    MainDataManager.GetToolManager().B(new Action<int>(_checkGuide));
                else
                    _checkGuide(last_stage);

            }
        }

        if (drop_info.DROP_TYPE == "DAILY_STAGE_REWARD")
        {
            bool dungeon_enter = MainDataManager.GetStageManager().gie("STAGE", drop_info.DROP_IDX);
            if (dungeon_enter && drop_info.ENTERABLE)
            {
                // The popup is parented to parentObject and placed at local z -12000 with unit
                // scale.
                GameObject dungeonInfo = (GameObject)Instantiate(Resources.Load("Popup/Popup_DailyStageInfo", typeof(GameObject)));
                dungeonInfo.transform.parent = parentObject.transform;
                dungeonInfo.transform.localPosition = new Vector3(0, 0, -12000);
                dungeonInfo.transform.localScale = new Vector3(1, 1, 1);
                DailyStageInfoController controller = dungeonInfo.GetComponent<DailyStageInfoController>();
                dungeonInfo.SetActive(true);

                A.StageInfo stageInfo = MainDataManager.GetQuestManager().git(drop_info.DROP_IDX);

                MainDataManager.GetQuestManager().C(stageInfo.GetTheme());

                // Try counts are looked up under DAILYCOUNT for the stage's theme.
                A.TryCountResult tryCntInfo = MainDataManager.GetEquipCharManager().gou("DAILYCOUNT", stageInfo.GetTheme().THEME);

                controller.setStageInfo(stageInfo);
                controller.setTryCntInfo(tryCntInfo);
                controller.setTeamButton(false);
                controller.setDropTargetInfo(this.drop_info);

                MainDataManager.GetQuestManager().B(true);


            }
        }

        if (drop_info.DROP_TYPE == A.MarketInfo.BADGE_MARKET || drop_info.DROP_TYPE == A.MarketInfo.BLACK_MARKET)
        {
            if ((drop_info.DROP_TYPE == A.MarketInfo.BLACK_MARKET && !MainDataManager.GetStageManager().gie("MARKET", 1)) ||
                (drop_info.DROP_TYPE == A.MarketInfo.BADGE_MARKET && !MainDataManager.GetStageManager().gie("L_MARKET", 1)))
            {
                // A closed market does nothing here, which matches its locked display.
                return;
            }
            bool isVisible = MainDataManager.GetEquipCharManager().B(drop_info.DROP_TYPE, drop_info.DROP_ITEM_TYPE, drop_info.DROP_ITEM_IDX);
            
            MenuController menu = GameObject.Find("00_Common").GetComponent<MenuController>();
            // The shop opens only when the item is visible there and the menu component was found.
            if(menu != null && isVisible) {
                menu.setShopLayer(drop_info.DROP_TYPE);
            }
        }

        if (drop_info.DROP_TYPE == "BOSS_REWARD")
        {
            bool dungeon_enter = MainDataManager.GetStageManager().gie("STAGE", drop_info.DROP_IDX);

            if (dungeon_enter)
            {
                A.StageInfo stageInfo = MainDataManager.GetQuestManager().git(drop_info.DROP_IDX);

                MainDataManager.GetQuestManager().C(stageInfo);
                GameObject.Find("00_Common").GetComponent<MenuController>().setBossLayer();
            }
            else
            {
                // 스테이지 입장 불가
            }
        }

        if (drop_info.DROP_TYPE == "INFINITE")
        {
            GameObject.Find("00_Common").GetComponent<MenuController>().setInfiniteLayer();
        }

        if (drop_info.DROP_TYPE == "LEAGUE_REWARD")
        {
            GameObject.Find("00_Common").GetComponent<MenuController>().setLeagueLayer();
        }

        if (drop_info.DROP_TYPE == "STORE_SUMMON")
        {
            GameObject.Find("00_Common").GetComponent<MenuController>().setGachaLayer();
        }

        if (drop_info.DROP_TYPE == "ACHIEVEMENT")
        {
        }



    }

    /// <summary>
    /// Routes to the menu instead of a popup only when last_stage is below the target and some
    /// guide for that stage has a non-empty REL_PREFAB. Example: last_stage 8, DROP_IDX 10 and one
    /// guide with a prefab calls setStage; last_stage 10, no prefab or a missing menu falls through
    /// to the popup.
    /// </summary>
    private void _checkGuide(int last_stage)
    {
        int stage_index = drop_info.DROP_IDX;
        if(last_stage < stage_index) {
            List<A.ContentOpenInfo> guideList = MainDataManager.GetStageManager().ghx(stage_index);

            bool hasPrefab = false;
            foreach(A.ContentOpenInfo guide in guideList) {
                if(guide.REL_PREFAB != string.Empty) {
                    hasPrefab = true;
                    break;
                }
            }
            
            if(hasPrefab) {
                MenuController menu = GameObject.Find("00_Common").GetComponent<MenuController>();
                if(menu != null) {
                    menu.setStage(drop_info.DROP_IDX, true);
                    return;
                }
            }
        }

        GameObject stageInfo = (GameObject)Instantiate(Resources.Load("Popup/Popup_StageInfo", typeof(GameObject)));
        stageInfo.transform.parent = parentObject.transform;
        stageInfo.transform.localPosition = new Vector3(0, 0, -12000);
        stageInfo.transform.localScale = new Vector3(1, 1, 1);
        StageInfoController controller = stageInfo.GetComponent<StageInfoController>();
        stageInfo.SetActive(true);

        A.StageInfo stage = MainDataManager.GetQuestManager().git(drop_info.DROP_IDX);
        // The popup is created immediately but filled only inside the callback passed to B for the
        // stage's theme.
        MainDataManager.GetEquipCharManager().B(stage.THEME, (A.MEB.ZBB)(ret => {
            A.UserStageInfo playerInfo = MainDataManager.GetEquipCharManager().B(stage.THEME, stage.STAGE);

            controller.setStageInfo(stage, playerInfo);
            controller.setTeamButton(false);
            controller.setDropTargetInfo(this.drop_info);

            MainDataManager.GetQuestManager().B(true);
        }));
    }
}
