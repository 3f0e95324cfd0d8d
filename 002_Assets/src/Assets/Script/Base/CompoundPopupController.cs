/*
 * Fills a compound popup from a compound-ready record and refreshes the player's COMPOUND_PT label
 * on each GOLD change event. When UNIT_COMPOUND_PT is 5 the popup deactivates itself but still
 * fills its labels.
 */
using UnityEngine;

public class CompoundPopupController : MonoBehaviour {

	public UILabel nowCompoundPTLabel;
	public UILabel nextCompoundPTLabel;
	public UISlider nowCompoundPTSlider;
	public UILabel successRateLabel;
	public UILabel bonusRateLabel;
	public UILabel needCompoundPTLabel;
	public UILabel myCompoundPTLabel;

	// Use this for initialization
	void Start () {

		MainDataManager.instance.addEventListener(MainDataManager.PLAYER_INFO_FIELD.GOLD, gameObject, setMyCompoundPT);
	}

	void setCompoundReadyInfo(A.NMB cr) {

		if(cr.UNIT_COMPOUND_PT == 5) {
			gameObject.SetActive(false);
		}

		nowCompoundPTLabel.text = cr.UNIT_COMPOUND_PT + "";
		nextCompoundPTLabel.text = (cr.UNIT_COMPOUND_PT + 1) + "";
		// Points out of 5 fill the slider, e.g. 3 gives 0.6.
		nowCompoundPTSlider.sliderValue = cr.UNIT_COMPOUND_PT/5f;

		successRateLabel.text = cr.SUCCESS_RATE + "%";
		bonusRateLabel.text = "(+"+cr.BONUS_RATE+"%)";
		needCompoundPTLabel.text = cr.COMPOUND_PT + "";

		A.UserInfo status = MainDataManager.instance.getUserInfo();
		myCompoundPTLabel.text = "(" + status.COMPOUND_PT + ")";


	}

	void setMyCompoundPT() {
		A.UserInfo status = MainDataManager.instance.getUserInfo();
		myCompoundPTLabel.text = "(" + status.COMPOUND_PT + ")";
	}
}
