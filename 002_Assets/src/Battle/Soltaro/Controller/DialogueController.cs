/*
 * Shows one tutorial line with a speaker portrait. setTutorial turns on the one portrait layer
 * matching LAYER_NAME (ARTHUR_BLACK, ARTHUR, ENJI_WHITE or ENJI) and turns the other three off.
 * Any other name leaves all four as they were. The text has _NAME_ replaced by USER_NAME from
 * gmq's login info. OnDisable hides every layer, so the next activation starts blank.
 */
using UnityEngine;
using System;

public class DialogueController : MonoBehaviour {
	public GameObject arthurLayer_Black;
	public GameObject arthurLayer;

	public GameObject enjiLayer_White;
	public GameObject enjiLayer;

	public GameObject dialogueLayer;
	public UILabel dialogueLabel;

	void OnDisable(){
		arthurLayer_Black.SetActive(false);
		arthurLayer.SetActive(false);

		enjiLayer_White.SetActive (false);
		enjiLayer.SetActive (false);

		dialogueLayer.SetActive (false);
	}

	public void setTutorial(A.TutorialInfo tuto){
		if(tuto.LAYER_NAME == "ARTHUR_BLACK"){
			arthurLayer_Black.SetActive(true);
			arthurLayer.SetActive(false);

			enjiLayer_White.SetActive (false);
			enjiLayer.SetActive (false);
		} else if(tuto.LAYER_NAME == "ARTHUR" ){
			arthurLayer_Black.SetActive(false);
			arthurLayer.SetActive(true);

			enjiLayer_White.SetActive (false);
			enjiLayer.SetActive (false);
		} else if (tuto.LAYER_NAME == "ENJI_WHITE"){
			arthurLayer_Black.SetActive(false);
			arthurLayer.SetActive(false);

			enjiLayer_White.SetActive (true);
			enjiLayer.SetActive (false);
		} else if (tuto.LAYER_NAME == "ENJI"){
			arthurLayer_Black.SetActive(false);
			arthurLayer.SetActive(false);

			enjiLayer_White.SetActive (false);
			enjiLayer.SetActive (true);
		}

		A.UserLoginInfo userInfo = MainDataManager.GetEquipCharManager().gmq();

		dialogueLayer.SetActive (true);
		dialogueLabel.text = tuto.DIALOGUE.Replace("_NAME_", userInfo.USER_NAME);
	}
}
