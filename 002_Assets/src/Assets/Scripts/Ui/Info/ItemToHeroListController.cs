/*
 * Lists the units that can take the currently selected item or accessory, and equips the chosen
 * unit. drawHeroList and drawHeroListAcc each record one selection seq, zero the other, and fix
 * the target slot: the item's SLOT for items, 5 for accessories. The equip callback refreshes the
 * team list's equip info and the waiting count, then closes the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using A;
using Util;

public class ItemToHeroListController : MonoBehaviour {

	public UIGrid HeroGrid;
	public GameObject UnitSlotPrefab;
	long sel_item_seq = 0;
	long sel_acc_seq = 0;
	int slot = 0;
	
	void OnEnable() {
	}

	void drawHeroList() {
		sel_item_seq = MainDataManager.instance.GetSelectedUserItemSeq();
		sel_acc_seq = 0;

		UserItem item = MainDataManager.instance.getUserItem (sel_item_seq);

		slot = item.SLOT;

		List<UnitInfo> unit_list = null;
		// Candidates are filtered by the item's JOB_TYPE and RANK, with a third argument of 1.
		unit_list = MainDataManager.instance.getUnitList (item.JOB_TYPE, item.RANK, 1);

		clearUnits();
		foreach (UnitInfo unit in unit_list) {

			GameObject obj = (GameObject)Instantiate(UnitSlotPrefab);
			obj.transform.parent = HeroGrid.transform;
			obj.transform.localPosition = new Vector3(0, 0, -10);
			obj.transform.localScale = new Vector3(1, 1, 1);
			obj.SendMessage("setUnit", unit);
			obj.SendMessage ("setTargetSlot", slot);
		}
		Util.GameExtensions.ResetDraggablePanel(HeroGrid);
		// Repositioning is delayed 0.2 seconds, after the new slots are created.
		GameExtensions.InvokeDelayed(this, HeroGrid.Reposition, 0.2f);
	}
	
	void drawHeroListAcc() {
		sel_acc_seq = MainDataManager.instance.GetSelectedUserAccessorySeq();
		sel_item_seq = 0;
		UserAccessory item = MainDataManager.instance.getUserAccessoryBySeq (sel_acc_seq);
		
		List<UnitInfo> unit_list = null;
		unit_list = MainDataManager.instance.getUnitListByAcc (item.ACCESSORY_IDX);
		
		slot = 5;
		
		clearUnits();
		foreach (UnitInfo unit in unit_list) {
			
			GameObject obj = (GameObject)Instantiate(UnitSlotPrefab);
			obj.transform.parent = HeroGrid.transform;
			obj.transform.localPosition = new Vector3(0, 0, -10);
			obj.transform.localScale = new Vector3(1, 1, 1);
			obj.SendMessage("setUnit", unit);
			obj.SendMessage ("setTargetSlot", slot);
		}
		Util.GameExtensions.ResetDraggablePanel(HeroGrid);
		GameExtensions.InvokeDelayed(this, HeroGrid.Reposition, 0.2f);
	}

	void clearUnits() {
		GameExtensions.DestroyChildren(HeroGrid);
	}

	void closePopup() {
		gameObject.SetActive (false);
	}

	void selectUnit(long unit_seq) {
		// Both checks run, but each draw method leaves at most one seq non-zero, so at most one
		// equip request goes out.
		if (sel_item_seq != 0) {
			MainDataManager.instance.requestEquipItem(sel_item_seq, unit_seq, slot, cbSelectUnit);
		}
		if (sel_acc_seq != 0) {
			MainDataManager.instance.requestEquipAcc (sel_acc_seq, unit_seq, slot, cbSelectUnit);
		}
	}

	void cbSelectUnit(VLB pkt) {
		RR.B("Camera/04_Team/01_List/00_Unit_All_New").GetComponent<AllUnitListController>().setUnitEquipInfoUpdate();
		MainDataManager.instance.refreshWaitingCount(MainDataManager.WAITING_LIST.UNIT_EQUIP);

		closePopup ();
	}
}
