using System;
using UnityEngine;

public class QuestListener : MonoBehaviour
{
	private void Start()
	{
		MainDataManager.instance.addUpdateEvent(TutorialManager.TUTORIAL_STEP.POPUP_QUEST, base.gameObject, this.checkUpdate);
		MainDataManager.instance.addUpdateEvent(TutorialManager.TUTORIAL_STEP.POPUP_ACHIEVEMENT, base.gameObject, this.checkAchievement);
	}

	private void OnEnable()
	{
		this.checkUpdate();
		this.checkAchievement();
	}

	private void checkUpdate()
	{
		if (!base.gameObject.activeInHierarchy)
		{
			return;
		}
		if (GameObject.Find("TutorialManager") != null)
		{
			CommonTransform.Delay(this, new Action(this.checkUpdate), 1f);
			return;
		}
		string userQuestStatus = MainDataManager.instance.getUserQuestStatus();
		if (userQuestStatus == "DONE")
		{
			CommonTransform.FindStackGameObject(base.gameObject, "Popup_Quest").SetActive(true);
		}
	}

	private void DelayCheckAchievement()
	{
		CommonTransform.Delay(this, new Action(this.checkAchievement), 1f);
	}

	private void checkAchievement()
	{
		if (!base.gameObject.activeInHierarchy)
		{
			return;
		}
		bool flag = false;
		AchievementService.Achievement achievement = null;
		foreach (AchievementService.Achievement current in MainDataManager.instance.getAchievementList("ACHIEVEMENT"))
		{
			if (current.STATUS == "REWARD_DONE" && !flag)
			{
				achievement = current;
				flag = true;
			}
		}
		if (!flag)
		{
			foreach (AchievementService.Achievement current2 in MainDataManager.instance.getAchievementList("DAILY_MISSION"))
			{
				if (current2.STATUS == "REWARD_DONE" && !flag)
				{
					achievement = current2;
					flag = true;
				}
			}
		}
		if (flag)
		{
			AchievementResultMainController component = CommonTransform.FindStackGameObject(base.gameObject, "Popup_UserAchievementDone").GetComponent<AchievementResultMainController>();
			if (component != null)
			{
				component.setAchievement(achievement);
			}
		}
	}
}
