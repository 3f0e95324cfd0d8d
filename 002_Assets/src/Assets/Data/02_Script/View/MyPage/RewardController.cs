/*
 * Popup for an achievement or mission reward. setAchievementMessage picks a title from the
 * achievement's type, fills up to three reward slots, requests the reward, and keeps a close
 * callback that BTN_closePopup runs before hiding. OnEnable hides every slot, so only the slots
 * filled by the current call show.
 */
using UnityEngine;
using A;

public class RewardController : MonoBehaviour
{
    public UIGrid rewardGrid;

    public QuestRewardController reward1;
    public QuestRewardController reward2;
    public QuestRewardController reward3;

    public UILabel titleLabel;

    public closeEvent ce;

    public delegate void closeEvent();

    void OnEnable()
    {
        reward1.gameObject.SetActive(false);
        reward2.gameObject.SetActive(false);
        reward3.gameObject.SetActive(false);
    }

    public void setAchievementMessage(UserAchievement user_achiev, closeEvent ce)
    {
        // Stored for BTN_closePopup, which skips it when null.
        this.ce = ce;
        CMB achievement = MainDataManager.getTableData().getAchieveObject(user_achiev.ACHIEVEMENT_IDX);

        string type = achievement.TYPE;
        // A type other than these three keeps the previous title.
        if (type.Equals("ACHIEVEMENT"))
        {
            titleLabel.text = MR.B("업적 달성 보상을 받았습니다.");
        }
        else if (type.Equals("DAILY_MISSION"))
        {
            titleLabel.text = MR.B("일일 미션 달성 보상을 받았습니다.");
        }
        else if (type.Equals("WEEKLY_MISSION"))
        {
            titleLabel.text = MR.B("주간 미션 달성 보상을 받았습니다.");
        }
        setReward(achievement.REWARD1_TYPE, achievement.REWARD1_VALUE, achievement.REWARD1_TITLE, achievement.REWARD1_CNT, 1);
        setReward(achievement.REWARD2_TYPE, achievement.REWARD2_VALUE, achievement.REWARD2_TITLE, achievement.REWARD2_CNT, 2);
        setReward(achievement.REWARD3_TYPE, achievement.REWARD3_VALUE, achievement.REWARD3_TITLE, achievement.REWARD3_CNT, 3);
        // The reward request goes out while the popup is being filled; its reply reloads player
        // data through _getReward whatever the result.
        getReward(user_achiev);
        rewardGrid.Reposition();
    }

    public void BTN_closePopup()
    {
        if (ce != null)
        {
            ce();
        }
        this.gameObject.SetActive(false);
    }

    void setReward(string type, int value, string title, int cnt, int idx)
    {
        // A "NONE" type leaves the slot hidden, and an idx outside 1 to 3 also changes nothing.
        if (type.Equals("NONE"))
        {
            return;
        }

        if (idx == 1)
        {
            reward1.setReward(title, type, value, cnt);
            reward1.gameObject.SetActive(true);
        }
        else if (idx == 2)
        {
            reward2.setReward(title, type, value, cnt);
            reward2.gameObject.SetActive(true);
        }
        else if (idx == 3)
        {
            reward3.setReward(title, type, value, cnt);
            reward3.gameObject.SetActive(true);
        }
    }

    public void getReward(UserAchievement user_achiev)
    {
        MainDataManager.getUserData().getAchievReward(user_achiev.USER_ACHIEV_SEQ, _getReward);
    }
    public void _getReward(VLB ret)
    {
        MainDataManager.getUserData().setPlayer(UserDataManager.PlayerInfoType.GetData);
    }
}
