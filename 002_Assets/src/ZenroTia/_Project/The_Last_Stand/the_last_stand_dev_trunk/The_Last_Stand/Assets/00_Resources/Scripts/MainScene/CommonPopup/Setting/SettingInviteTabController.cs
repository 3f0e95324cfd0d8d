/*
 * Shows its own object only when the "AOS_INVITE_TAB_DP" setting equals "Y", checked once at
 * start.
 */
using UnityEngine;
using DATA;
using DataChef;
using DataChef.TableEngine;

public class SettingInviteTabController : MonoBehaviour {


	// Use this for initialization
	void Start () {

		string isUse = "N";
		isUse = GameData.Instance.GetSettingData ("AOS_INVITE_TAB_DP");

		this.gameObject.SetActive ("Y" == isUse);
	}


}
