/*
 * Runs the upgrade tutorial by stepping through tutorialLayers 0 to 5. After 0.6 s, setFirst picks
 * the start point: layer 2 in the lobby, layer 1 on the adventure layer, otherwise layer 0. Each
 * goLobby step calls setBack once, so the starting layer decides how many back steps remain.
 * selectTanker clicks slot 0 of the team list. showArthur is called from
 * FirstUpgradeDescController when its text ends.
 */
using UnityEngine;

using A;
using Util;

public class FirstUpgradeController : MonoBehaviour {
	
	public GameObject[] tutorialLayers;
	public GameObject fullScreenLayer;
	
	private MenuController menuController;
	private AttackUnitListController attackUnitListController;
	
	#region MonoBehaviour Functions
	void Start() {
		menuController = GameObject.Find("00_Common")
			.GetComponent<MenuController>();
		
		attackUnitListController = RR
			.B("Camera/04_Team/Unit_Team")
			.GetComponent<AttackUnitListController>();

		GameExtensions.InvokeDelayed(this, setFirst, 0.6f);
	}
	#endregion
	
	#region private
	private void setFirst() {
		if (menuController.isLobby()) {
			tutorialLayers[0].SetActive(false);
			tutorialLayers[1].SetActive(false);
			tutorialLayers[2].SetActive(true);
			return;
		} else if (menuController.isAdventureLayer()) {
			tutorialLayers[0].SetActive(false);
			tutorialLayers[1].SetActive(true);
			return;
		}
		tutorialLayers[0].SetActive(true);
		
	}
	
	private void goLobby1() {
		var res = menuController.setBack();
		
		tutorialLayers[0].SetActive(false);
		tutorialLayers[1].SetActive(true);
	}
	
	private void goLobby2() {
		var res = menuController.setBack();
		
		tutorialLayers[1].SetActive(false);
		tutorialLayers[2].SetActive(true);
	}
	
	private void goTeamLayer() {
		tutorialLayers[2].SetActive(false);
		tutorialLayers[3].SetActive(true);
		menuController.setTeamLayer();
	}
	
	private void selectTanker() {
		MemberSlotController tanker = attackUnitListController
			.getMemberSlotController(0);
		
		tanker.click();
		setUpgradeBtnLayer();
	}
	
	private void setUpgradeBtnLayer() {
		tutorialLayers[3].SetActive(false);
		tutorialLayers[4].SetActive(true);
	}
	
	private void goUpgradeLayer() {
		tutorialLayers[4].SetActive(false);
		// Layer 5 appears 1 s after layer 4 is hidden.
		GameExtensions.InvokeDelayed(this, showEnji, 1f);
	}
	
	private void showEnji() {
		tutorialLayers[5].SetActive(true);
	}

	public void showArthur() {
		tutorialLayers[5].SetActive(false);
		this.SendMessage("BTN_next");
	}
	#endregion
}
