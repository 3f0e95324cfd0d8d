/*
 * setCamp gets the base-camp popup's controller from RR.B and calls changeBaseCamp. It then hides
 * that popup and sends BTN_next.
 */
using UnityEngine;
using A;

public class SetCampController : MonoBehaviour {
	public BaseCampInfoController campInfoController;

	public void setCamp(){
		campInfoController = RR.B ("99_PopUp/03_Center_PopUp/Popup_BaseCamp_Info").GetComponent<BaseCampInfoController> ();
		campInfoController.changeBaseCamp ();
		campInfoController.gameObject.SetActive (false);
		gameObject.SendMessage ("BTN_next"); 
	}
}
