/*
 * Fills a result pop-up for a completed achievement and destroys its own object four seconds after
 * Start. setAchievement looks up the achievement definition through the stage manager's B using
 * ACHIEVEMENT_IDX. It copies the title and subtitle into labels, sets a type message when a type
 * label is assigned, and passes each of the three rewards to its own QuestRewardController slot.
 */
using UnityEngine;
using A;
using Util;

public class AchievementResult0Controller : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel subTitleLabel;
    public UILabel achievTypeLabel;

    public GameObject rewardBtnLayer;
    public GameObject MessageLayer;

    public QuestRewardController reward1;
    public QuestRewardController reward2;
    public QuestRewardController reward3;

    CMB achievement;

    void Start()
    {
        // The timer starts in Start, not in setAchievement, so the four seconds count from when
        // the component first becomes active.
        GameExtensions.InvokeDelayed(this, new System.Action(endMission), 4.0f);
    }

    public void setAchievement(UserAchievement user_achiev)
    {
        // Only rewardBtnLayer and achievTypeLabel are null-checked. The title labels and all three
        // reward slots must be assigned.
        if (rewardBtnLayer != null)
            rewardBtnLayer.SetActive(true);

        achievement = MainDataManager.GetStageManager().B(user_achiev.ACHIEVEMENT_IDX);

        titleLabel.text = achievement.TITLE;
        subTitleLabel.text = achievement.SUB_TITLE;
        string type = achievement.TYPE;

        if (achievTypeLabel != null)
        {
            // Types other than ACHIEVEMENT, DAILY_MISSION and WEEKLY_MISSION leave the label's
            // existing text unchanged.
            if (type.Equals("ACHIEVEMENT"))
                achievTypeLabel.text = MR.B("업적을 달성하였습니다.");
            else if (type.Equals("DAILY_MISSION"))
                achievTypeLabel.text = MR.B("일일 미션을 달성하였습니다.");
            else if (type.Equals("WEEKLY_MISSION"))
                achievTypeLabel.text = MR.B("주간 미션을 달성하였습니다.");

        }

        setReward(achievement.REWARD1_TYPE, achievement.REWARD1_VALUE, achievement.REWARD1_TITLE, achievement.REWARD1_CNT, 0);
        setReward(achievement.REWARD2_TYPE, achievement.REWARD2_VALUE, achievement.REWARD2_TITLE, achievement.REWARD2_CNT, 1);
        setReward(achievement.REWARD3_TYPE, achievement.REWARD3_VALUE, achievement.REWARD3_TITLE, achievement.REWARD3_CNT, 2);
    }

    public void setReward(string reward_type, int value, string reward_title, int cnt, int idx)
    {
        // idx 0, 1 and 2 select reward1, reward2 and reward3, and any other index is ignored. Each
        // slot takes the title first and the type second.
        switch (idx)
        {
            case 0:
                reward1.setReward(reward_title, reward_type, value, cnt);
                break;
            case 1:
                reward2.setReward(reward_title, reward_type, value, cnt);
                break;
            case 2:
                reward3.setReward(reward_title, reward_type, value, cnt);
                break;
        }
    }

    public void endMission()
    {
        Destroy(gameObject);
    }
}
