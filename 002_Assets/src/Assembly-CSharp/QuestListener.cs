/*
 * Watches for a finished quest and a completed achievement and opens the matching popup. Both
 * checks run on each enable and on the two events registered in Start. Each check does nothing
 * while the object is inactive in the hierarchy.
 */
using System;
using UnityEngine;

public class QuestListener : MonoBehaviour
{
	private void Start()
	{
		MainDataManager.instance.addEventListener(A.MEB.WBB.K, base.gameObject, this.checkUpdate);
		MainDataManager.instance.addEventListener(A.MEB.WBB.M, base.gameObject, this.checkAchievement);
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
		// While a TutorialManager object exists, the check retries after one second and keeps
		// retrying until that object is gone.
		if (GameObject.Find("TutorialManager") != null)
		{
			TimeoutHelper.ExecWithTimeout(this, new Action(this.checkUpdate), 1f);
			return;
		}
		string userQuestStatus = MainDataManager.GetEquipCharManager().goe();
		if (userQuestStatus == "DONE")
		{
			CommonTransform.FindStackGameObject(base.gameObject, "Popup_Quest").SetActive(true);
		}
	}

	private void DelayCheckAchievement()
	{
		TimeoutHelper.ExecWithTimeout(this, new Action(this.checkAchievement), 1f);
	}

	private void checkAchievement()
	{
		if (!base.gameObject.activeInHierarchy)
		{
			return;
		}
		// The flag keeps only the first REWARD_DONE entry. Daily missions are searched only if no
		// achievement qualified, so at most one entry feeds the popup per check.
		bool flag = false;
		A.UserAchievement achievement = null;
		foreach (A.UserAchievement current in MainDataManager.GetEquipCharManager().gnp("ACHIEVEMENT"))
		{
			if (current.STATUS == "REWARD_DONE" && !flag)
			{
				achievement = current;
				flag = true;
			}
		}
		if (!flag)
		{
			foreach (A.UserAchievement current2 in MainDataManager.GetEquipCharManager().gnp("DAILY_MISSION"))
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
