/*
 * Fills a theme-unlock result pop-up for an achievement. setAchievement finds the achievement
 * definition with the stage manager's B and reads the stage at GOAL - 1 through git. From that
 * stage's theme, it shows the previous theme in the elite slot, the next theme (theme + 1) in the
 * next slot, and the current theme's title in the special-stage message. It then fills the three
 * reward slots.
 */
using UnityEngine;
using A;

public class AchievementResult3Controller : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel subTitleLabel;
    public UILabel achievTypeLabel;

    public GameObject rewardBtnLayer;
    public GameObject MessageLayer;

    public GameObject EliteLayer;
    public GameObject NextLayer;
    public UISprite EliteThumbSprite;
    public UILabel EliteNameLabel;
    public UISprite NextThumbSprite;
    public UILabel NextNameLabel;
    public UILabel SpecialStageLabel;

    public QuestRewardController reward1;
    public QuestRewardController reward2;
    public QuestRewardController reward3;

    CMB achievement;

    void Start()
    {
    }

    public void setAchievement(UserAchievement user_achiev)
    {
        // rewardBtnLayer is not null-checked here, so it must be assigned.
        rewardBtnLayer.SetActive(true);

        achievement = MainDataManager.GetStageManager().B(user_achiev.ACHIEVEMENT_IDX);

        subTitleLabel.text = achievement.SUB_TITLE;

        // A GOAL of 3 looks up the stage at index 2.
        int base_camp_idx = achievement.GOAL-1;
        StageInfo baseCamp = MainDataManager.GetQuestManager().git(base_camp_idx);
        ThemeInfo theme = MainDataManager.GetQuestManager().C(baseCamp.THEME);
        // pre_theme is used below without a null check, so C must resolve the current theme's
        // PRE_THEME.
        ThemeInfo pre_theme = MainDataManager.GetQuestManager().C(baseCamp.GetTheme().PRE_THEME);

        ThemeInfo next_theme = MainDataManager.GetQuestManager().C(baseCamp.THEME+1);
        // When no theme follows, the next slot is hidden and its label and sprite keep their
        // previous contents.
        if(next_theme == null)
        {
            NextLayer.SetActive(false);
        }
        else
        {   
            NextNameLabel.text = next_theme.TITLE;
            NextThumbSprite.spriteName = next_theme.SPRITE_NAME;
        }

        EliteNameLabel.text = pre_theme.TITLE;
        EliteThumbSprite.spriteName = pre_theme.SPRITE_NAME;
        // The text returned by MR.B must contain the _THEME_NAME_ token, or the theme title is not
        // inserted.
        SpecialStageLabel.text = MR.B("_THEME_NAME_ 스페셜 모험 오픈!").Replace("_THEME_NAME_", theme.TITLE);

        setReward(achievement.REWARD1_TYPE, achievement.REWARD1_VALUE, achievement.REWARD1_TITLE, achievement.REWARD1_CNT, 0);
        setReward(achievement.REWARD2_TYPE, achievement.REWARD2_VALUE, achievement.REWARD2_TITLE, achievement.REWARD2_CNT, 1);
        setReward(achievement.REWARD3_TYPE, achievement.REWARD3_VALUE, achievement.REWARD3_TITLE, achievement.REWARD3_CNT, 2);
    }

    public void setReward(string reward_type, int value, string reward_title, int cnt, int idx)
    {
        // 0, 1 and 2 pick reward1 to reward3, and other indexes do nothing.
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

}
