/*
 * Builds the attendance calendar popup for one AttendType and marks the days already claimed.
 * setContinueAttend is the entry point: it stores the attendance record, loads a banner chosen by
 * the current language, then loadUserAttend creates one AttendController per day and checks days
 * from CONTINUE_ATTEND. On a first view, today's cell is animated after todayCheckDelay seconds
 * instead of marked at once. Disabling the popup notifies other objects according to the type.
 */
using A;
using System;
using System.Collections.Generic;
using UnityEngine;
using Util;

public class AttendListController : MonoBehaviour
{
    public UIGrid attendGrid;
    public GameObject AttendObject;
    public UILabel monthLabel;
    public string AttendType;
    public UITexture bannerTexture;
    /// <summary>
    /// Seconds before today's cell plays its check animation on a first view.
    /// </summary>
    public float todayCheckDelay = 1f;
    private OMB ca;
    private List<AttendController> attCtrlList;
    /// <summary>
    /// Zero-based index of today's cell, CONTINUE_ATTEND - 1.
    /// </summary>
    private int check_idx;

    private void Start()
    {
    }

    /// <summary>
    /// Closing the EVENT popup asks 00_Common to run the normal attendance check; closing NORMAL
    /// clears is_attend.
    /// </summary>
    private void OnDisable()
    {
        if (this.AttendType == "EVENT")
            GameObject.Find("00_Common").SendMessage("checkNormalAttend");
        if (this.AttendType == "NORMAL")
            MainDataManager.instance.is_attend = false;
    }

    private void showFirstQuest()
    {
        MainDataManager.GetToolManager().B(false);
        GameLog.Print("QUEST");
        RR.B("00_Common").SendMessage("showQuestPopup");
        RR.B("99_PopUp/03_Center_PopUp").SendMessage("DelayCheckAchievement");
    }

    public void setContinueAttend(OMB ca)
    {
        this.ca = ca;
        HMB attendInfo = MainDataManager.GetStageManager().ggq(this.AttendType);
        if (this.bannerTexture != null && attendInfo != null)
        {
            string url = string.Empty;
            string bTranslateLang = MR.B();
            // Only the five listed language codes pick a banner URL; any other leaves url as
            // string.Empty.
            switch (bTranslateLang)
            {
                case "ja":
                    url = attendInfo.MAIN.IMG_URL_JA;
                    break;
                case "en":
                    url = attendInfo.MAIN.IMG_URL_EN;
                    break;
                case "ko":
                    url = attendInfo.MAIN.IMG_URL_KO;
                    break;
                case "zh-TW":
                    url = attendInfo.MAIN.IMG_URL_ZH_TW;
                    break;
                case "th":
                    url = attendInfo.MAIN.IMG_URL_TH;
                    break;
            }
            FQ.C(this.bannerTexture, url, true, (Action)null);
        }
        this.loadUserAttend();
    }

    private void setAttendList()
    {
        HMB attendInfo = MainDataManager.GetStageManager().ggq(this.AttendType);
        // With no attendance info, attCtrlList is not rebuilt, which loadUserAttend checks before
        // indexing.
        if (attendInfo == null)
        {
            return;
        }
        this.monthLabel.text = MR.B("남은 시간") + " : " + attendInfo.MAIN.B;
        this.attCtrlList = new List<AttendController>();
        int num = 0;
        using (List<GMB>.Enumerator enumerator = attendInfo.DAY.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                GMB current1 = enumerator.Current;
                ++num;
                GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.AttendObject);
                gameObject.transform.parent = this.attendGrid.transform;
                gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                AttendController component = gameObject.GetComponent<AttendController>();
                // num is 1-based, so the first entry shows day 1.
                component.setAttendInfo(current1, num);
                // Pads days below 10, giving names DAY_01 to DAY_09 and then DAY_10 onward.
                string str = num >= 10 ? num.ToString() + string.Empty : "0" + num;
                gameObject.name = "DAY_" + str;
                this.attCtrlList.Add(component);
            }
        }
        // Lays out the newly parented cells.
        this.attendGrid.Reposition();
    }

    private void loadUserAttend()
    {
        this.setAttendList();
        if (this.attCtrlList == null)
            return;
        // CONTINUE_ATTEND must not exceed the number of cells. With IS_FIRST, e.g. CONTINUE_ATTEND
        // 5, indexes 0-3 are marked now and index 4 animates after the delay. Otherwise all five
        // are marked at once.
        if (this.ca.IS_FIRST)
        {
            for (int index = 0; index < this.ca.CONTINUE_ATTEND - 1; ++index)
                this.attCtrlList[index].setRewardCheck();
            this.check_idx = this.ca.CONTINUE_ATTEND - 1;
            GameExtensions.InvokeDelayed((MonoBehaviour)this, new Action(this.todayCheck), this.todayCheckDelay);
        }
        else
        {
            for (int index = 0; index < this.ca.CONTINUE_ATTEND; ++index)
                this.attCtrlList[index].setRewardCheck();
            this.check_idx = this.ca.CONTINUE_ATTEND - 1;
        }
    }

    private void todayCheck()
    {
        this.attCtrlList[this.check_idx].setTodayCheck();
    }

    /// <summary>
    /// Refreshes the mail counters on whichever mail buttons exist, then destroys the popup, which
    /// runs OnDisable.
    /// </summary>
    private void BTN_closeAttendPopup()
    {
        GameObject gameObject = RR.B("Camera/01_Lobby/01_TopRight/Buttons/01_Button_Mail");
        if (gameObject != null)
        {
            gameObject.GetComponent<MessageCheckController>().checkMessageCount();
        }
        GameObject gameObject1 = RR.B("00_Common/Menu_Title/Anchor_TopRight/Panel/01_Button_Mail");
        if (gameObject1 != null)
            gameObject1.GetComponent<MessageCheckController>().checkMessageCount();
        UnityEngine.Object.Destroy(this.gameObject);
    }
}
