/*
 * Steps the job-change tutorial by switching which entry of tutorialLayers is shown. After a 0.6 s
 * delay the flow starts at layer 2 in the lobby and at layer 0 elsewhere. From layer 2 the steps
 * go 2→3→4, and checkUnit then routes to layer 1 or 5. RestartArthurJobChangeController calls
 * goTeam and RestartArthur2JobChangeController calls reSelectUnit, which returns to layer 4.
 * tutorialLayers needs at least six entries.
 */
using UnityEngine;

using A;
using Util;

public class FirstJobChangeController : MonoBehaviour {
	
	public GameObject[] tutorialLayers;
	
	private MenuController menuController;
	private UnitInfoController heroPopupLayer;
	
	#region MonoBehaviour Functions
	void Start() {
		menuController = GameObject.Find("00_Common").GetComponent<MenuController>();
		heroPopupLayer = RR
			.B("Camera/04_Team/99_Popup/Popup_Hero")
			.GetComponent<UnitInfoController>();
		
		if (menuController.isLobby()) {
			GameExtensions.InvokeDelayed(this, setTeamStart, 0.6f);
			return;
		}
		GameExtensions.InvokeDelayed(this, setFirst, 0.6f);
	}
	#endregion
	
	#region private
	private void setFirst() {
		tutorialLayers[0].SetActive(true);
		tutorialLayers[1].SetActive(false);
	}
	
	private void setJobChangeBtn() {
		var res = menuController.setBack();
		
		tutorialLayers[0].SetActive(false);
		tutorialLayers[1].SetActive(true);
	}
	
	private void goJobChange() {
		this.SendMessage("BTN_next");
	}
	
	private void setTeamStart() {
		tutorialLayers[2].SetActive(true);
	}
	
	public void goTeam() {
		tutorialLayers[2].SetActive(false);
		tutorialLayers[3].SetActive(true);
	}
	
	public void goTeamLayer() {
		tutorialLayers[3].SetActive(false);
		// Switches the menu to the team layer before layer 4 is shown over it.
		menuController.setTeamLayer();
		tutorialLayers[4].SetActive(true);
	}
	
	private void checkUnit() {
		long selectedHero_idx = MainDataManager.GetBattleManager().gll();
		UnitInfo unitInfo = MainDataManager.GetBattleManager().glv(selectedHero_idx);
		
		int hero_level = unitInfo.LEVEL;
		bool is_jobChange = false;
		
		SNB jobInfo = MainDataManager.GetCharManager().gey(unitInfo.JOB_IDX);
		
		// is_jobChange turns true if any positive NEXT_JOB leads to a job whose REQUIRE_HERO_RANK
		// is at most the unit's LEVEL. Example: LEVEL 10, where NEXT_JOB_1 needs 15 and NEXT_JOB_2
		// needs 10, gives true. A value of 0 or less skips that branch.
		if (jobInfo.NEXT_JOB_1 > 0) {
			SNB next_jobInfo = MainDataManager.GetCharManager().gey(jobInfo.NEXT_JOB_1);
			if (next_jobInfo.REQUIRE_HERO_RANK <= hero_level) {
				is_jobChange = true;
			}
		}
		if (jobInfo.NEXT_JOB_2 > 0) {
			SNB next_jobInfo = MainDataManager.GetCharManager().gey(jobInfo.NEXT_JOB_2);
			if (next_jobInfo.REQUIRE_HERO_RANK <= hero_level) {
				is_jobChange = true;
			}
		}
		if (jobInfo.NEXT_JOB_3 > 0) {
			SNB next_jobInfo = MainDataManager.GetCharManager().gey(jobInfo.NEXT_JOB_3);
			if (next_jobInfo.REQUIRE_HERO_RANK <= hero_level) {
				is_jobChange = true;
			}
		}
		
		tutorialLayers[4].SetActive(false);
		
		if (is_jobChange) {
			tutorialLayers[1].SetActive(true);
		} else {
			tutorialLayers[5].SetActive(true);
		}
		
	}
	
	public void reSelectUnit() {
		tutorialLayers[4].SetActive(true);
		tutorialLayers[5].SetActive(false);
		
		// Also hides the hero popup found in Start, so the player picks a unit again from the team
		// list.
		heroPopupLayer.gameObject.SetActive(false);
	}
	
	private void selectTanker() {
	}
	#endregion
}
