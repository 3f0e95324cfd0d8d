/*
 * Builds a grid of achievement slots for one achievementType, one instantiated prefab per user
 * achievement. It rebuilds when enabled and whenever MainDataManager raises the status-changed
 * event it subscribes to in Start.
 */
using UnityEngine;
using System.Collections.Generic;
using A;

public class AchievListController : MonoBehaviour {
	public GameObject achieveSlot;
	public UIGrid slotGrid;
	public string achievementType = string.Empty;

	private void Start ()
	{
		MainDataManager.instance.addEventListener(MainDataManager.ACHIEVEMENT_EVENT.STATUS_CHANGED_POPUP, gameObject, delegate
		{
			loadAchievements();
		});
	}

	private void OnEnable ()
	{
		// When the data for this type has changed, a refresh is requested instead of building from
		// the stale list.
		bool hasCompletedAchievements = MainDataManager.instance.isAchievementChanged(achievementType);
		if (hasCompletedAchievements == true) {
			MainDataManager.instance.refreshAchievements(achievementType);
		} else {
			loadAchievements ();
		}
	}

	public void loadAchievements(){
		List<UserAchievement> userAchievementList = MainDataManager.instance.getUserAchievements(achievementType);
		// Old slots are destroyed first so repeated loads do not stack duplicates.
		Util.GameExtensions.DestroyChildren (slotGrid);
		{
			var achievementList = userAchievementList;
			var count = achievementList.Count;
			for (int i = 0; i < count; i++) {
				var s = achievementList [i];
				GameObject item = (GameObject)Instantiate (achieveSlot);
				item.transform.parent = slotGrid.transform;
				item.transform.localScale = new Vector3 (1.0f, 1.0f, 1.0f);
				// Rows go downward by cellHeight. For example, i = 2 with cellHeight 100 gives y =
				// -200, at z = -10.
				item.transform.localPosition = new Vector3 (0f, i * this.slotGrid.cellHeight * -1, -10f);
				AchievInfoController controller = item.GetComponent<AchievInfoController> ();
				controller.setAchievementInfo (s);
				// The four-digit index keeps names in row order, for example
				// "UserAchievement_0002".
				item.name = "UserAchievement_" + i.ToString ("0000");
			}
		}
	}
}
