/*
 * Sends the tap on to BTN_next of the "90_Tutorial" TutorialController.
 */
using UnityEngine;

using A;

public class NextTutoBtnController : MonoBehaviour {

	public void BTN_next() {
		TutorialController _contoller = RR
			.B("90_Tutorial")
			.GetComponent<TutorialController>();
		
		_contoller.BTN_next();
	}
}
