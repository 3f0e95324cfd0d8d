/*
 * Tab that shows or hides its list. Hiding never unchecks its checkbox.
 */
using UnityEngine;

public class AchievTabController : MonoBehaviour {

	public AchievListController achievListController;

	public AchievTabController() {
	}

	public void setOnOff(bool show){
		if (show == true) {
			this.gameObject.GetComponent<UICheckbox>().isChecked = true;
		}
		this.achievListController.gameObject.SetActive(show);
	}

}
