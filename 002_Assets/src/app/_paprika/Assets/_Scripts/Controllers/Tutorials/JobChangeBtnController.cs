/*
 * Checks each frame whether the job-change button exists and is active, and shows or hides
 * pointerLayer to match. doJobChange only forwards while the pointer is shown.
 */
using UnityEngine;

using A;

public class JobChangeBtnController : MonoBehaviour {
	
	public GameObject pointerLayer;
	public NextJobController nextJobController;
	
	#region MonoBehaviour Funcitons
	void Start() {
	}
	
	void Update() {
		GameObject changeBtn = RR.B("Camera/05_02_HeroJobChange/Popup_JobTree/Info/Button_JobChange");
		if (changeBtn != null) {
			if (changeBtn.activeSelf) {
				showPointer();
				return;
			}
		}
		hidePointer();
	}
	#endregion

	#region privet field
	private void showPointer() {
		pointerLayer.SetActive(true);
	}
	
	private void hidePointer() {
		pointerLayer.SetActive(false);
	}
	
	public void doJobChange() {
		if (pointerLayer.activeSelf) {
			nextJobController.doJobChange();
		}
	}
	#endregion
}
