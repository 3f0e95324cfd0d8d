/*
 * Walks the first-stage tutorial: adventure layer, theme, stage slot, then battle start. Each step
 * hides one tutorialLayers entry, shows the next and messages a scene object by name.
 */
using UnityEngine;

using A;
using Util;

public class FirstStageController : MonoBehaviour {
	public GameObject[] tutorialLayers;
	
	#region MonoBehaviour Functions
	
	void Start() {
		if (RR.B("Camera/ATTEND_NOTI_POP") != null) {
			RR.B("Camera/ATTEND_NOTI_POP").SetActive(true);
		}
	}
	
	#endregion
	
	#region private
	
	private void goAdventureLayer() {
		tutorialLayers[0].SetActive(false);
		tutorialLayers[1].SetActive(true);
		
		// GameObject.Find only returns active objects, so "00_Common" must be active here.
		GameObject.Find("00_Common")
		.GetComponent<MenuController>()
		.setAdventureLayer();
	}
	
	private void goStageLayer() {
		GameObject theme_1 = GameObject.Find("ThemeInfo_1");
		theme_1.SendMessage("enterTheme");
		
		tutorialLayers[1].SetActive(false);
		tutorialLayers[2].SetActive(true);
		// Runs 0.5 s after enterTheme is sent to ThemeInfo_1.
		GameExtensions.InvokeDelayed(this, delegate {
			RR.B("02_01_Stage/Stage/Stage_Theme_1")
			.GetComponent<StageThemeController>()
			.setPositionIndex(0);
		}, 0.5f);
	}
	
	private void showStageInfo() {
		GameObject stage1 = GameObject.Find("Stage_Slot_1");
		stage1.SendMessage("displayStageInfo");
		
		tutorialLayers[2].SetActive(false);
		tutorialLayers[3].SetActive(true);
	}
	
	private void startBattle() {
		GameObject stageInfo = GameObject.Find("Popup_StageInfo");
		stageInfo.SendMessage("StartBattle");
		
		tutorialLayers[2].SetActive(false);
	}
	#endregion
}
