/*
 * Runs the rune tutorial step by switching tutorialLayers in a fixed sequence. Start shows layer 2
 * in the lobby, layer 0 if a Popup_StageInfo object exists, and layer 4 otherwise. The lobby path
 * then moves 2 → 3 (goAdventureLayer) → 4 (goStageLayer) → 0 (showStageInfo) → 1 (BTN_openRune),
 * and these steps are reached by name through messages. Either rune button sets check, and Update
 * then waits for the rune popup to close before it sends BTN_next and deactivates this object.
 */
using UnityEngine;
using A;
using Util;

public class RuneSettingController : MonoBehaviour {
	public GameObject[] tutorialLayers;
	public GameObject runePopupLayer;

	public UILabel runeDescLabel;

	MenuController menuController;

	/// <summary>
	/// Set by either rune button. Update clears it before sending BTN_next, so one button press
	/// ends the step only once.
	/// </summary>
	bool check = false;

	// Use this for initialization
	void Start () {
		menuController = GameObject.Find ("00_Common").GetComponent<MenuController>();
		// Overwrites any runePopupLayer set in the Inspector. Update and both buttons use it
		// without a null check.
		runePopupLayer = RR.B ("99_PopUp/03_Center_PopUp/Popup_Rune");
		checkNow ();
	}
	
	// Update is called once per frame
	void Update () {
		if(check){
			if(!runePopupLayer.activeSelf){
				check = false;
				gameObject.SendMessage ("BTN_next");
				gameObject.SetActive (false);
			}
		}
	}

	void checkNow(){
		if(menuController.isLobby()){
			fromLobby();
		}else{
			// CHECK	POPUP_STAGE_INFO
			if(GameObject.Find("Popup_StageInfo") != null){
				setFirst();
			}else{
				fromStage();
			}
		}
	}

	void setFirst(){
		tutorialLayers [0].SetActive (true);
	}

	public void BTN_openRune(){
		runePopupLayer.SetActive (true);
		RuneListController rlc  = RR.B ("99_PopUp/03_Center_PopUp/Popup_Rune/RuneList").GetComponent<RuneListController> ();
		rlc.setTutorialList ();

		int master_rune_idx = MainDataManager.GetSpecialCharManager().gjj ();
		RuneInfo master_rune = MainDataManager.GetSpecialCharManager().gjh(master_rune_idx);
		runeDescLabel.text = MR.B (runeDescLabel.text).Replace ("_RUNE_NAME_", master_rune.NAME);

		tutorialLayers [0].SetActive (false);
		tutorialLayers [1].SetActive (true);

		check = true;
	}

	public void BTN_closeRune(){
		runePopupLayer.SetActive (false);

		tutorialLayers [0].SetActive (false);
		tutorialLayers [1].SetActive (false);

		check = true;
	}

	void fromLobby(){
		tutorialLayers [2].SetActive (true);
	}

	void fromStage(){
		tutorialLayers [4].SetActive (true);
	}

	void goAdventureLayer(){
		tutorialLayers [2].SetActive (false);
		tutorialLayers [3].SetActive (true);
		menuController.setAdventureLayer ();
	}

	void goStageLayer(){
		// STAGE WORLD OPEN
		GameObject.Find ("ThemeInfo_1").SendMessage ("enterTheme");

		tutorialLayers [3].SetActive (false);
		tutorialLayers [4].SetActive (true);

		GameExtensions.InvokeDelayed (this , ()=> {
			RR.B ("02_01_Stage/Stage/Stage_Theme_1").GetComponent<StageThemeController> ().setPositionIndex (2);
		}, 0.5f);
	}

	void showStageInfo(){
		GameObject.Find ("Stage_Slot_3").SendMessage ("displayStageInfo");
		tutorialLayers [4].SetActive (false);

		setFirst ();
	}


}
