/*
 * On each enable, sets userNameLabel to the MR.B template with _NAME_ replaced by the current
 * user's USER_NAME. Does nothing when no label is assigned.
 */
using UnityEngine;
using A;

public class UserNameDisplayController : MonoBehaviour {

	public UILabel userNameLabel;
	// Use this for initialization
	void OnEnable () {
		if(userNameLabel != null){
			string text = MR.B ("[208000]_NAME_[-]님 이군요.");
			UserLoginInfo user = MainDataManager.GetEquipCharManager ().gmq();
			userNameLabel.text = text.Replace("_NAME_", user.USER_NAME);
		}
	}
}
