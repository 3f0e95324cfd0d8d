/*
 * Looks up and hides the camp layer, then sends BTN_next.
 */
using UnityEngine;

using A;

public class GoCampStoreController : MonoBehaviour {
	public GameObject openCampLayer;
	
	private void goCampStore() {
		
		openCampLayer = RR.B("Popup_AchievementDone/OpenCampLayer");
		openCampLayer.SetActive(false);
		
		this.SendMessage("BTN_next");
	}
}
