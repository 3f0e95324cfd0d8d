/*
 * Queues completed achievements and shows them one at a time as result popups, waiting while any
 * blocking screen is open. setAchievement stores the latest entry and adds it to done_list unless
 * its ACHIEVEMENT_IDX is already on screen or queued. It then schedules drawDone one second later.
 * drawDone retries every second while checkGameObjects finds a blocking screen, then removes one
 * entry and shows it according to the achievement's RESULT_DP_TYPE. closePop hides the layers and,
 * while entries remain, re-arms show and calls drawDone again, so the queue drains one popup at a
 * time.
 */
using A;
using System;
using System.Collections.Generic;
using UnityEngine;
using Util;

public class AchievementResultMainController : MonoBehaviour
{
    public GameObject Type1Layer;
    public GameObject Type2Layer;
    public GameObject Type3Layer;
    /// <summary>
    /// Set by setAchievement and closePop; cleared when drawDone starts a popup and in OnDisable.
    /// drawDone draws nothing while it is false.
    /// </summary>
    private bool show;
    /// <summary>
    /// The entry currently displayed. setAchievement compares against it to avoid re-queuing it,
    /// and _getReward reads its USER_ACHIEV_SEQ, ACHIEVEMENT_IDX and TYPE.
    /// </summary>
    private UserAchievement user_achiev;
    private CMB achievement;
    /// <summary>
    /// Pending entries, created lazily in setAchievement. Entries added there have distinct
    /// ACHIEVEMENT_IDX values.
    /// </summary>
    private List<UserAchievement> done_list;
    /// <summary>
    /// The last object passed to setAchievement. drawDone compares it by reference with the
    /// manager's gmz result.
    /// </summary>
    private UserAchievement param_ua;
    /// <summary>
    /// Grows by one for each type "0" popup, so each new popup sits 100 units further along -z.
    /// </summary>
    private int cnt;
    /// <summary>
    /// Ensures _getReward issues one server call per displayed entry; drawDone resets it for each
    /// new entry.
    /// </summary>
    private bool didGetReward;

    private void Start()
    {
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
        this.show = false;
    }

    public void setAchievement(UserAchievement user_achiev)
    {
        this.param_ua = user_achiev;
        MainDataManager.GetEquipCharManager().B(user_achiev);
        this.show = true;
        if (this.done_list == null)
        {
            this.done_list = new List<UserAchievement>();
        }
        bool flag = true;
        // An entry matching the one on screen or any queued one is not added, but show is still
        // set and drawDone is still scheduled.
        if (this.user_achiev != null && this.user_achiev.ACHIEVEMENT_IDX == user_achiev.ACHIEVEMENT_IDX)
        {
            flag = false;
        }
        using (List<UserAchievement>.Enumerator enumerator = this.done_list.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                UserAchievement current = enumerator.Current;
                if (current.ACHIEVEMENT_IDX == user_achiev.ACHIEVEMENT_IDX)
                    flag = false;
            }
        }
        if (flag)
            this.done_list.Add(user_achiev);
        GameExtensions.InvokeDelayed((MonoBehaviour)this, new Action(this.drawDone), 1f);
    }

    public void drawDone()
    {
        // If gmz returns a non-null entry that is not the very object last passed in, this call
        // returns without scheduling another.
        UserAchievement pending = MainDataManager.GetEquipCharManager().gmz();
        if (pending != null)
        {
            if ((object)this.param_ua != (object)pending)
                return;
        }
        // Retries in one second while a blocking screen is open, leaving show and the queue
        // untouched.
        if (!this.checkGameObjects())
        {
            GameExtensions.InvokeDelayed((MonoBehaviour)this, new Action(this.drawDone), 1f);
        }
        else
        {
            if (!this.show || this.done_list.Count <= 0)
                return;
            this.show = false;
            this.didGetReward = false;
            int num = 0;
            // While the victory result screen exists, only ACTIVE_STAGE or ELITE_ACTIVE_STAGE
            // entries are picked. For example, a queue [other, ACTIVE_STAGE] gives num 1. If none
            // match, num equals Count, and the method schedules another call and returns.
            if (GameObject.Find("New_Result_Victory(Clone)") != null)
            {
                using (List<UserAchievement>.Enumerator enumerator = this.done_list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        UserAchievement current = enumerator.Current;
                        if (current.ACHIEVEMENT.SUMMARY_KEY == "ACTIVE_STAGE" || current.ACHIEVEMENT.SUMMARY_KEY == "ELITE_ACTIVE_STAGE")
                            break;
                        ++num;
                    }
                }
                if (num >= this.done_list.Count)
                {
                    GameExtensions.InvokeDelayed((MonoBehaviour)this, new Action(this.drawDone), 1f);
                    return;
                }
            }
            // Without the victory screen, num stays 0, so the oldest queued entry is shown first.
            this.user_achiev = this.done_list[num];
            this.achievement = MainDataManager.GetStageManager().B(this.user_achiev.ACHIEVEMENT_IDX);
            this.done_list.RemoveAt(num);
            // All three layers are hidden before one is enabled, so at most the layer for this
            // type is visible. Any type not handled below returns with none shown.
            this.Type1Layer.SetActive(false);
            this.Type2Layer.SetActive(false);
            this.Type3Layer.SetActive(false);
            this.gameObject.SetActive(true);
            // Type "0" spawns its own popup beside this object and claims the reward automatically
            // two seconds later. Types "1", "2"/"20" and "3" enable a preset layer and pass the
            // entry via SendMessage, without scheduling getReward here.
            if (this.achievement.RESULT_DP_TYPE == "0")
            {
                ++this.cnt;
                GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Popup/Mission_type_0", typeof(GameObject)));
                gameObject.transform.parent = this.gameObject.transform.parent;
                // For example, cnt 1 gives z = -100100 and cnt 2 gives z = -100200, so later
                // popups stack in front.
                gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, (float)(-100000 - this.cnt * 100));
                gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
                gameObject.SendMessage("setAchievement", this.user_achiev);
                GameExtensions.InvokeDelayed((MonoBehaviour)this, (Action)(() => this.getReward()), 2f);
            }
            else if (this.achievement.RESULT_DP_TYPE == "1")
            {
                this.Type1Layer.SetActive(true);
                this.Type1Layer.SendMessage("setAchievement", this.user_achiev);
            }
            else if (this.achievement.RESULT_DP_TYPE == "2")
            {
                this.Type2Layer.SetActive(true);
                this.Type2Layer.SendMessage("setAchievement", this.user_achiev);
            }
            else if (this.achievement.RESULT_DP_TYPE == "20")
            {
                this.Type2Layer.SetActive(true);
                this.Type2Layer.SendMessage("setAchievement", this.user_achiev);
            }
            else
            {
                if (!(this.achievement.RESULT_DP_TYPE == "3"))
                    return;
                this.Type3Layer.SetActive(true);
                this.Type3Layer.SendMessage("setAchievement", this.user_achiev);
            }
        }
    }

    /// <summary>
    /// Returns false when any listed screen is found by name. The level-up popup blocks only while
    /// active in the hierarchy. An object named TutorialManager blocks only when no victory screen
    /// exists.
    /// </summary>
    private bool checkGameObjects()
    {
        if (GameObject.Find("SummonResult(Clone)") != null)
        {
            return false;
        }
        if (GameObject.Find("Screen_CompoundRankUp(Clone)") != null)
            return false;
        if (GameObject.Find("Screen_Jobchange(Clone)") != null)
            return false;
        if (GameObject.Find("RESULT_GACHA") != null || GameObject.Find("RESULT_GACHA") != null)
            return false;
        if (GameObject.Find("03_Center_PopUp/Popup_Account_LVUP") != null && GameObject.Find("03_Center_PopUp/Popup_Account_LVUP").activeInHierarchy)
            return false;
        if (GameObject.Find("New_Result_Victory(Clone)") == null && GameObject.Find("TutorialManager") != null)
            return false;
        return true;
    }

    public void getReward()
    {
        this._getReward(true);
    }

    private void _getReward(bool show_toast)
    {
        if (this.didGetReward)
            return;
        this.didGetReward = true;
        // The callback gathers the SUB_TITLEs of type "1" achievements, calls X with the entry's
        // TYPE, then closePop advances the queue.
        MainDataManager.GetEquipCharManager().B(this.user_achiev.USER_ACHIEV_SEQ, new Action<VLB>(ret =>
        {
            List<CMB> achievements = MainDataManager.GetStageManager().ggv(this.user_achiev.ACHIEVEMENT_IDX);
            if (show_toast && achievements != null)
            {
                string empty = string.Empty;
                using (List<CMB>.Enumerator enumerator = achievements.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        CMB current = enumerator.Current;
                        if (current.RESULT_DP_TYPE == "1")
                        {
                            if (!string.IsNullOrEmpty(empty))
                                empty = empty + "," + current.SUB_TITLE;
                            else
                                empty += current.SUB_TITLE;
                        }
                    }
                }
            }
            MainDataManager.GetEquipCharManager().X(this.user_achiev.TYPE);
            this.closePop();
        }));
    }

    /// <summary>
    /// Only Type1Layer and Type2Layer are hidden here. With entries left, the next one is drawn
    /// immediately, subject to drawDone's checks. Otherwise the new icon is set on whichever mail
    /// buttons exist, and this object hides.
    /// </summary>
    public void closePop()
    {
        this.Type1Layer.SetActive(false);
        this.Type2Layer.SetActive(false);
        if (this.done_list.Count > 0)
        {
            this.show = true;
            this.drawDone();
        }
        else
        {
            GameObject gameObject1 = RR.B("01_Lobby/01_TopRight/Buttons/01_Button_Mail");
            if (gameObject1 != null)
                gameObject1.GetComponent<MessageCheckController>().setNewIcon(1);
            GameObject gameObject2 = RR.B("00_Common/Menu_Title/Anchor_TopRight/Panel/01_Button_Mail");
            if (gameObject2 != null)
                gameObject2.GetComponent<MessageCheckController>().setNewIcon(1);
            this.gameObject.SetActive(false);
        }
    }

    public void checkElitePlayed()
    {
        // A record with STATUS other than "ACTIVE" only logs. A missing or ACTIVE record spawns
        // the elite tutorial named TutorialManager, which checkGameObjects treats as blocking
        // while no victory screen exists.
        UserStageInfo wpb = MainDataManager.GetEquipCharManager().B(1000, 1000);
        if (wpb != null && wpb.STATUS != "ACTIVE")
        {
            GameLog.Print("Elite played!");
        }
        else
        {
            GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("NewTutorial/Quest/ELITE_DUNGEON", typeof(GameObject)));
            gameObject.name = "TutorialManager";
        }
    }
}
