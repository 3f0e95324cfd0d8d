/*
 * Walks the second-stage tutorial through tutorialLayers 0–4. In the lobby, Start shows layer 1;
 * elsewhere it shows layer 0 after 0.3 s. Steps triggered by messages then move lobby → adventure
 * layer → theme 1 → slot 2 stage info → battle, each hiding the current layer and showing the
 * next.
 */
using UnityEngine;
using A;
using Util;

public class SecondStageController : MonoBehaviour {
	public MenuController menuController;
	public GameObject[] tutorialLayers;

	// Use this for initialization
	void Start () {
		menuController = GameObject.Find ("00_Common").GetComponent<MenuController>();
		checkStart ();
	}

	void checkStart(){
		if(menuController.isLobby()){
			tutorialLayers[0].SetActive(false);
			tutorialLayers[1].SetActive(true);
		}else{
			GameExtensions.InvokeDelayed (this , clickTeamPosition , 0.3f);

		}
	}
	void clickTeamPosition(){
		tutorialLayers[0].SetActive(true);
	}
	
	void goLobby(){
		bool returnsToLobby = menuController.setBack ();
		tutorialLayers[0].SetActive(false);
		tutorialLayers[1].SetActive(true);
	}
	
	void goAdventureLayer(){
		tutorialLayers[1].SetActive(false);
		tutorialLayers[2].SetActive(true);
		menuController.setAdventureLayer ();
	}
	
	void goStageLayer(){
		// STAGE WORLD OPEN
		GameObject.Find ("ThemeInfo_1").SendMessage ("enterTheme");
		
		tutorialLayers[2].SetActive(false);
		tutorialLayers[3].SetActive(true);
		
		// Runs 0.5 s after the synchronous enterTheme message. It sets position index 1, where
		// RuneSettingController uses 2.
		GameExtensions.InvokeDelayed (this , ()=> {
			RR.B ("02_01_Stage/Stage/Stage_Theme_1").GetComponent<StageThemeController> ().setPositionIndex (1);
		}, 0.5f);
	}
	
	void showStageInfo(){

		GameObject.Find ("Stage_Slot_2").SendMessage ("displayStageInfo");
		tutorialLayers[3].SetActive(false);
		tutorialLayers[4].SetActive(true);
	}

	/// <summary>
	/// Sends BTN_next before StartBattle, the opposite order to RuneStageController.
	/// </summary>
	void startBattle(){
		gameObject.SendMessage ("BTN_next");

		GameObject popupInfo = GameObject.Find ("Popup_StageInfo");
		popupInfo.SendMessage ("StartBattle");
		tutorialLayers[4].SetActive(false);
	}

}
