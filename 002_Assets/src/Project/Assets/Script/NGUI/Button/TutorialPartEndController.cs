/*
 * Marks a tutorial part as ended. Start can report tutorial_idx to the TutorialManager, and the
 * first Update starts polling for the 90_Tutorial object.
 */
using UnityEngine;
using A;

public class TutorialPartEndController : MonoBehaviour {

	public bool end_totrial;
	public int tutorial_idx;
	private bool flag = false;

	// Use this for initialization
	void Start () {
		if( end_totrial ){
			GameObject.Find ("TutorialManager").SendMessage("setEndTutorial",tutorial_idx);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!flag) {
			flag = true;
			noticePartEnded ();
		}
	}

	private void noticePartEnded(){
		GameObject tutorialCtrl = RR.B("World/Scene/UI Root (2D)/Camera/90_Tutorial");

		// The check is retried every 0.3 seconds until the object exists and is active in the
		// hierarchy. StartTutorialManager is then sent after another 0.3 seconds.
		if (tutorialCtrl != null && tutorialCtrl.activeInHierarchy) {
			Util.GameExtensions.InvokeDelayed(this, () => {
				tutorialCtrl.SendMessage ("StartTutorialManager"); 
			},0.3f);
		} else { 
			Util.GameExtensions.InvokeDelayed(this, noticePartEnded, 0.3f);
		}

	}

}
