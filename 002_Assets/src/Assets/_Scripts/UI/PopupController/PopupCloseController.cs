/*
 * Deactivates its own GameObject when changeBaseCamp is invoked.
 */
using UnityEngine;

public class PopupCloseController : MonoBehaviour {

	void changeBaseCamp(){
		this.gameObject.SetActive (false);
	}
}
