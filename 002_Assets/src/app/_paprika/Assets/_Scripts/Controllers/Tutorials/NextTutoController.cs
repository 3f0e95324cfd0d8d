/*
 * Waits nextDelayTime seconds (2 unless set in the inspector), then calls BTN_next on the
 * "90_Tutorial" TutorialController.
 */
using UnityEngine;

using A;
using Util;

public class NextTutoController : MonoBehaviour {

	public float nextDelayTime = 2;

	#region MonoBehaviour Functions
	void Start() {
		GameExtensions.InvokeDelayed(this, nextTutorial, nextDelayTime);
	}
	#endregion
	
	#region private field
	private void nextTutorial() {
		TutorialController _contoller = RR
			.B("90_Tutorial")
			.GetComponent<TutorialController>();
		
		_contoller.BTN_next();
	}
	#endregion
}
