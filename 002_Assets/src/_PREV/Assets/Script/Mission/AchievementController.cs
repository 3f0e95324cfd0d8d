/*
 * Starting from Start, checks once per second whether to show two pop-ups. When gjc is positive
 * and the boss layer is hidden, it shows the boss layer once with index gjc - 1. When openNewTheme
 * is set and the camp layer is hidden, it clears the flag, shows the matching base camp and then
 * calls gix(0).
 */
using UnityEngine;
using System.Collections.Generic;
using A;
using Util;

public class AchievementController : MonoBehaviour
{
    public AchievementResultController achievController;
    public NewBaseCampInfoController newCampLayer;
    public NewBossController newBossLayer;

    /// <summary>
    /// Once set, this instance never shows the boss pop-up again.
    /// </summary>
    private bool bossCheck = false;

	// Use this for initialization
	void Start ()
    {
        checkAchievement();
	}

    private void checkAchievement()
    {
        if(!bossCheck)
        {
            if(MainDataManager.GetQuestManager().gjc()>0)
            {
                if(!newBossLayer.gameObject.activeSelf)
                {
                    bossCheck = true;
                    newBossLayer.setBossInfo(MainDataManager.GetQuestManager().gjc()-1);
                }
            }
        }

        if (MainDataManager.instance.openNewTheme)
        {
            if(!newCampLayer.gameObject.activeSelf)
            {
                // The flag is cleared before the loop, so each setting of it is handled by one
                // pass only.
                MainDataManager.instance.openNewTheme = false;
                List<UserBaseCamp> camps = MainDataManager.GetUnionSkillManager().GetBaseCampList();
                foreach (UserBaseCamp camp in camps)
                {
                    if (MainDataManager.GetQuestManager().gjc() > 2)
                    {
                        // With gjc() at 5, the camp whose BASE_CAMP_IDX is 4 is shown. When gjc()
                        // is 2 or less, no camp is shown.
                        if (camp.BASE_CAMP_IDX == MainDataManager.GetQuestManager().gjc() - 1)
                        {
                            newCampLayer.gameObject.SetActive(true);
                            newCampLayer.setBaseCampInfo(camp);
                        }
                    }
                }
                MainDataManager.GetQuestManager().gix(0);
            }
        }
        
        // Schedules this method again one second later, which keeps the check repeating.
        GameExtensions.InvokeDelayed(this, new System.Action(checkAchievement), 1.0f);
    }
}
