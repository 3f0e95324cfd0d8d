/*
 * Draws a friend's defensive team into four member slots and shows the sum of the units' POWER as
 * team power. It uses the friend team manager's cached formation list when there is one, taking
 * the first formation. Otherwise it requests FriendDefensiveTeam for the friend's UID, with
 * _drawFriendUnits as the callback. Selecting a slot opens the friend unit info panel for that
 * slot's unit.
 */
using UnityEngine;
using System.Collections.Generic;

public class BuddyTeamController : MonoBehaviour {

	public MemberSlotController[] members;
	public VisitUnitInfoController unitInfoController;
	public FriendUnitInfoController friendUnitInfoController;
	public UILabel TeamPowerLabel;

	// Use this for initialization
	void Start () {
		drawMembers ();
	}

	private void drawMembers() {
		long myBuddyUuid = MainDataManager.GetFriendUserDataMng ().Fuid;

		// A Fuid of 0 is replaced with 1 before it is used in the request.
		if (myBuddyUuid == 0) {
			myBuddyUuid = 1;
		}

		List<List<UnitInfo>> formationList = MainDataManager.GetFriendTeamDataMng ().GetTeamCacheList ();

		if (formationList == null) {
			MainDataManager.GetFriendTeamDataMng ().FriendDefensiveTeam (myBuddyUuid, _drawFriendUnits);
		} else {
			_drawFriendUnits (formationList[0]);
		}
	}

	void _drawFriendUnits(List<UnitInfo> unitList) {
		Dictionary<string, UnitInfo> uiMap = new Dictionary<string, UnitInfo> ();

		foreach (UnitInfo ui in unitList) {
			// Units are keyed by POSITION as a string; if two share a position, the later one
			// wins.
			uiMap["" + ui.POSITION] = ui;
		}

		int power = 0;

		// Positions "1" to "4" map to members[0] to members[3]. A missing position gives that slot
		// a null unit and adds no power. For example, units at positions 1 and 3 with power 1200
		// and 800 leave slots 2 and 4 empty, and the label reads "2000".
		for (int i = 0; i < 4; i++) {
			UnitInfo uf = null;

			string pos = "" + (i + 1);

			uiMap.TryGetValue (pos, out uf);

			members [i].setUnit (uf);
			members [i].setUnitInfo ();
			members [i].makeUnit ();
			members[i].setPositionLabel(pos);
			members [i].addEventHandler (selectSlot);

			if (uf != null) {
				power += uf.POWER;
			}
		}
		TeamPowerLabel.text = power + "";
	}

	public void selectSlot(MemberSlotController selectedMsc) {
		GameLog.Print ("selectedMsc.myUnit.HERO_NAME " + selectedMsc.myUnit.HERO_NAME);	

		friendUnitInfoController.gameObject.SetActive (true);
		friendUnitInfoController.setUnit (selectedMsc.myUnit);
	}
}
