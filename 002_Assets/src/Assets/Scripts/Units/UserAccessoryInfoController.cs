/*
 * Fills an accessory panel each time the object is enabled, using the accessory MainDataManager
 * reports as selected. A selected sequence of 0 hides the panel and stops. Otherwise it shows the
 * name, level, grade bar, an icon named "Acc_" plus a three-character code, and an optional
 * description from the stage manager.
 */
using UnityEngine;

using A;

public class UserAccessoryInfoController : MonoBehaviour {

	public GameObject accessoryInfoLayer;
	public UILabel accessoryNameLabel;
	public UILabel accessoryLevelLabel;
	public UISlider RankSlider;
	public UISprite accessoryIconSprite;
	public UILabel accessoryDescLabel;

	// Use this for initialization
	void Start () {

	}

	void OnEnable() {
		setUserAccessoryInfo();
	}
	// Update is called once per frame
	void Update () {
	
	}



	void setUserAccessoryInfo() {

		long accSeq = MainDataManager.instance.GetSelectedUserAccessorySeq();
		
		if(accSeq == 0) {
			if(accessoryInfoLayer != null) accessoryInfoLayer.SetActive(false);
			return;
		} else {
			if(accessoryInfoLayer != null) accessoryInfoLayer.SetActive(true);
		}

		UserAccessory accessory = MainDataManager.instance.getUserAccessoryBySeq(accSeq);
		accessoryNameLabel.text = accessory.NAME;
		accessoryLevelLabel.text = "" + accessory.LEVEL;
		// Grade uses the same scale as unit rank: grade 7 fills the bar.
		RankSlider.sliderValue = (float) accessory.GRADE/7f;
		accessoryIconSprite.spriteName = "Acc_" + iconName(accessory.ICON);

		if(accessoryDescLabel != null) {
			accessoryDescLabel.text = MainDataManager.GetStageManager().B(accessory.ACCESSORY_IDX, accessory.LEVEL);
		}
	}
	
	public string iconName(string icon)
	{
		string result = "0000" + icon;
		// The icon is padded with zeros and only the last three characters are kept: "7" gives
		// "007" and "1234" gives "234".
		return result.Substring(result.Length-3);
	}
}
