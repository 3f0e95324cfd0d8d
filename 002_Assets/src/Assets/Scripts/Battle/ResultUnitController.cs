/*
 * Fills the party slots of the battle result. On the first frame, each slot, numbered from 1,
 * receives the unit at that position, and slots with no unit at their position are hidden. One
 * second later, every visible slot is handed the updated copy of its unit.
 */
using UnityEngine;
using System.Collections.Generic;
using Util;

public class ResultUnitController : MonoBehaviour {

	public MemberSlotController[] mscList;
	
	A.TBB unitDataMgr;
	A.EU battleDataMgr;
	bool first = true;
	
	// Use this for initialization
	void Start ()
	{
		InitDataManager();
	}

	void Update() {
		// Running here instead of in Start ensures InitDataManager has already set both managers.
		if(first) {
			first = false;
			startBattleUnits();
		}
	}
	
	void InitDataManager()
	{
		unitDataMgr = MainDataManager.GetBattleManager();
		battleDataMgr = MainDataManager.GetLeagueManager();
	}
	
	void startBattleUnits() {
		List<UnitInfo> list = battleDataMgr.gci();
		Dictionary<string,UnitInfo> dic = new Dictionary<string, UnitInfo>();
		foreach(UnitInfo info in list) {
			dic[info.POSITION + ""] = info;
		}
		int cnt = 1;
		
		foreach(MemberSlotController script in mscList) {
			if(dic.ContainsKey(cnt+"")) {
				UnitInfo info = dic[cnt+""];
				script.setUnit(info);
				script.setUnitInfo();
			}
			else {
				script.gameObject.SetActive(false);
			}
			cnt++;
		}
		gameObject.GetComponent<UIGrid>().Reposition();
		GameExtensions.InvokeDelayed(this, new System.Action(startBattleResultUnits), 1f);
	}
	
	void startBattleResultUnits() {
		List<UnitInfo> list = unitDataMgr.gls();
		Dictionary<long,UnitInfo> dic = new Dictionary<long, UnitInfo>();
		foreach(UnitInfo info in list) {
			dic[info.UNIT_SEQ] = info;
		}

		MemberSlotController[] scripts = gameObject.GetComponentsInChildren<MemberSlotController>();
		foreach(MemberSlotController script in scripts) {
			script.checkUpdate = false;
			UnitInfo myUnit = script.getMyUnit();
			if(myUnit != null) {
				// GetComponentsInChildren does not return inactive slots, and each remaining
				// unit's UNIT_SEQ must exist in the updated list or the lookup throws.
				UnitInfo updatedUnit = dic[myUnit.UNIT_SEQ];
				script.setUnitUpdated(updatedUnit);
			}
		}
		gameObject.GetComponent<UIGrid>().Reposition();
	}
}
