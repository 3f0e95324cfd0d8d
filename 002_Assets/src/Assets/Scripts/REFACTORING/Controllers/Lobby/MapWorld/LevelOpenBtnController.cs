/*
 * Shows a lobby button as locked or open, based on the boolean from
 * GetStageManager().gie(LevelKey, LevelValue). Depending on the IS_HIDE_LOBBY_BATTLE_BTNS
 * preference, it either hides the target object or toggles a lock overlay. After each update it
 * refreshes NewIconLayer through the checker that matches the LevelKey/LevelValue pair. The
 * open-level, try-count-reset and user-info events rerun the matching parts. Some checkers set the
 * icon later, from a callback.
 */
using UnityEngine;
using System.Collections.Generic;
using Datas;
using System;

public class LevelOpenBtnController : MonoBehaviour {
	public GameObject LockedLayer;   // 잠금 레이어
    public GameObject NewIconLayer;  // 잠금해제 이미지
    public UILabel LockedDescLabel; // 잠금 설명
    /// <summary>
    /// LevelKey and LevelValue both go to gie. They are also compared against fixed pairs to pick a
    /// checker; a pair that matches none leaves NewIconLayer untouched.
    /// </summary>
    public string LevelKey = "";    // 레벨 키
    public int LevelValue = 0;      // 레벨 밸류

    public GameObject targetObject; // 타겟 오브젝트
    public UIGrid ResetGrid;

    /// <summary>
    /// Replaced from the preference in OnEnable, which Unity runs before Start subscribes to the
    /// events.
    /// </summary>
    public bool is_hide = true;
	
	void Start () {
        MainDataManager.instance.AddEvent(MainData.OPEN_LEVEL_COMPLETE, gameObject, setLocked);
        MainDataManager.instance.AddEvent(MainData.TRY_COUNT_RESET_COMPLETE, gameObject, checkNewTryCntCooltime);
        MainDataManager.instance.AddEvent(MainData.USER_INFO_COMPLETE, gameObject, checkNewResource);
    }
    void OnEnable() {
        // Only the exact string "Y" selects hide mode. Any other value, including a missing key,
        // uses the LockedLayer overlay.
        is_hide = (GameCore.PlayerPrefsUtil.GetString("IS_HIDE_LOBBY_BATTLE_BTNS") == "Y" ? true : false);
        setLocked();
    }

    void setLocked() {
        if (targetObject == null) {
            targetObject = gameObject;
        }
        bool openYn = MainDataManager.GetStageManager().gie(LevelKey, LevelValue);
        // In hide mode the target's active state follows openYn. Otherwise LockedLayer is shown
        // only while the button is locked, and only if it is assigned.
        if (openYn == false) {
            if (is_hide) {
                targetObject.SetActive(false);
            } else {
                if (LockedLayer != null)
                    LockedLayer.SetActive(true);
            }
        } else {
            if (is_hide) {
                targetObject.SetActive(true);
            } else {
                if (LockedLayer != null)
                    LockedLayer.SetActive(false);
            }
        }

        // The checkers run after the lock state is set, because the daily, league and infinite
        // checkers read LockedLayer.activeSelf to keep the icon off on a locked button.
        checkNewTryCntCooltime();
        checkNewResource();

        if (ResetGrid != null) {
            // Showing or hiding the target changes the grid's visible children, so the grid is
            // laid out again.
            ResetGrid.Reposition();
        }
    }

    void checkNewTryCntCooltime() {
        if (LevelKey == "STAGE") {
            if (LevelValue == 5000) {
                checkDailyNew();
            }
        }
        if (LevelKey == "LEAGUE") {
            if (LevelValue == 1) {
                checkLeagueNew();
            }
        }

        if (LevelKey == "INFINITE") {
            if (LevelValue == 20000) {
                checkInfiniteNew();
            }
        }
    }

    void checkNewResource() {
        if (LevelKey == "MEMBERSHIP") {
            if (LevelValue == 1) {
                checkMembershipNew();
            }
        }
    }

    /// <summary>
    /// 보스 New 체크
    /// </summary>
    void checkDailyNew() {
        if (LockedLayer.activeSelf) {
            NewIconLayer.CTRSetActive(false);
            return;
        }
        MainDataManager.GetQuestManager().B(cbGetDailyOnOffInfo);
    }

    /// <summary>
    /// Walks the entries in order. It stops at the first one for which B returns true, or at the
    /// first theme with no DAILYCOUNT try count. Example: for themes [t1, t2, t3], if t1 gives
    /// false and t2 has no count, the icon stays off and t3 is never checked.
    /// </summary>
    void cbGetDailyOnOffInfo(List<A.StageClearInfo> list) {
        bool is_on = false;
        foreach(A.StageClearInfo info in list) {
            if (is_on) break;
            A.TryCountResult cInfo = MainDataManager.instance.getBossTryCount("DAILYCOUNT", info.THEME);
            if (cInfo == null) break;
            is_on = MainDataManager.GetEquipCharManager().B(cInfo);
        }
        NewIconLayer.CTRSetActive(is_on);
    }

    /// <summary>
    /// 대전 New 체크
    /// </summary>
    void checkLeagueNew() {
        bool is_leave = false;

        if (LockedLayer.activeSelf) {
            NewIconLayer.CTRSetActive(is_leave);
            return;
        }
        // The icon is first set from the LEAGUE try count. When gfc() is false, data is fetched
        // through B, and checkArenaNew runs from cbGetUserLeftLeagueRewardAt instead of directly.
        A.TryCountResult cInfo = MainDataManager.GetEquipCharManager().gnr("LEAGUE");
        if (cInfo != null) {
            is_leave = MainDataManager.GetEquipCharManager().B(cInfo);
        }
        NewIconLayer.CTRSetActive(is_leave);

        if (MainDataManager.GetUserManager().gfc() == false) {
            MainDataManager.GetUserManager().B(cbGetUserLeftLeagueRewardAt);
        } else {
            checkArenaNew();
        }
    }

    /// <summary>
    /// Can only turn the icon on. If the league check already showed it, the icon is left as is.
    /// Otherwise the icon goes off when gfc() is false or gez() holds "NEVER", and goes on when
    /// gfa() is negative.
    /// </summary>
    void checkArenaNew() {
        if (NewIconLayer.activeSelf == true) {
            return;
        }

        if (MainDataManager.GetUserManager().gfc() == false) {
            NewIconLayer.CTRSetActive(false);
            return;
        }

        if (MainDataManager.GetUserManager().gez().STRING_VALUE == "NEVER") {
            NewIconLayer.CTRSetActive(false);
            return;
        }

        if (MainDataManager.GetUserManager().gfa() < 0) {    // PERIOD 데이터 없는경우
            NewIconLayer.CTRSetActive(true);
            return;
        }

        // remainTime is gfa() seconds minus the time elapsed since gfb(). Example: gfa() = 3600
        // with gfb() 90 minutes ago gives -30 minutes, so Minutes is negative and the icon shows.
        // Any elapsed time below 3600 seconds keeps it off.
        TimeSpan remainTime = new TimeSpan(0, 0, 0, MainDataManager.GetUserManager().gfa(), 0) - (DateTime.Now - MainDataManager.GetUserManager().gfb());
        if (remainTime.Days < 0 || remainTime.Hours < 0 || remainTime.Minutes < 0 || remainTime.Seconds < 0) {
            NewIconLayer.CTRSetActive(true);
        } else {
            NewIconLayer.CTRSetActive(false);
        }
    }

    void cbGetUserLeftLeagueRewardAt(A.VLB result) {
        // When RESULT is false nothing runs, and the icon keeps the value checkLeagueNew set.
        if (result.RESULT == true) {
            MainDataManager.GetUserManager().B(result);
            checkArenaNew();
        }
    }

    /// <summary>
    /// 무한던전 New 체크
    /// </summary>
    void checkInfiniteNew() {
        if (LockedLayer.activeSelf) {
            NewIconLayer.CTRSetActive(false);
            return;
        }
        A.MNB uidata = MainDataManager.GetEquipCharManager().gms();
        A.ResetTimeInfo iadata = MainDataManager.GetEquipCharManager().gnb("INFINITE");
        // While the INFINITE reset info exists and time remains: if RESET_AT matches the user's
        // record, the icon shows only when MAX_KILL is 0; if it differs, the icon shows. Otherwise
        // the icon shows only if the reset info exists, and J() is called.
        if (iadata != null && iadata.GetRemainingTime().TotalSeconds > 0) {
            if (uidata.RESET_AT.CompareTo(iadata.RESET_AT) == 0) {
                NewIconLayer.CTRSetActive(uidata.MAX_KILL == 0);
            } else {
                NewIconLayer.CTRSetActive(true);
            }
        } else {
            NewIconLayer.CTRSetActive((iadata != null ? true : false));
            MainDataManager.GetEquipCharManager().J();
        }
    }

    /// <summary>
    /// 훈장 New 체크
    /// </summary>
    void checkMembershipNew() {
        // The icon turns on if the STORE_POINT product's COST is at most A_PT.
        bool new_flag = false;
        A.UserInfo userInfo = MainDataManager.GetEquipCharManager().gmp();
        A.SummonProductInfo sInfo = MainDataManager.GetEquipCharManager().gne("STORE_POINT");
        if (sInfo != null) {
            if (sInfo.COST <= userInfo.A_PT) {
                new_flag = true;
            }
        }

        // 포인트샵 New
        A.MarketInfo mInfo = MainDataManager.GetEquipCharManager().gnq(A.MarketInfo.POINT_MARKET);
        // PRODUCT_IDX_ARR and PRODUCT_SOLD_YN_ARR are read in parallel by position, and index-0
        // entries are skipped. The first product that is unsold with FinalCost at most A_PT sets
        // the flag. Example: A_PT 500 with unsold costs 600 and 450 gives true.
        for (int i = 0; i < mInfo.PRODUCT_IDX_ARR.Count; i++) {
            int idx = mInfo.PRODUCT_IDX_ARR[i];
            if (idx == 0) continue;
            A.MarketProductInfo data = MainDataManager.GetStageManager().gih(mInfo.MARKET_TYPE, idx);
            if (data != null) {
                if (mInfo.PRODUCT_SOLD_YN_ARR[i] != "Y") {
                    if (userInfo.A_PT >= data.FinalCost) {
                        new_flag = true;
                        break;
                    }
                }
            }
        }
        NewIconLayer.CTRSetActive(new_flag);
    }
}
