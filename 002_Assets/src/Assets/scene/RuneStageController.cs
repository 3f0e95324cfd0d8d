/*
 * startBattle sends StartBattle to Popup_StageInfo, sends BTN_next, then hides this object.
 */
using UnityEngine;

public class RuneStageController : MonoBehaviour {
	public GameObject[] tutorialLayers;

	void startBattle(){
		GameObject popupInfo = GameObject.Find ("Popup_StageInfo");
		popupInfo.SendMessage ("StartBattle");
		gameObject.SendMessage ("BTN_next");
		gameObject.SetActive (false);
	}
}
