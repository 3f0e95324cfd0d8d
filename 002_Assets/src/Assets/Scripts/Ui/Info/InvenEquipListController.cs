/*
 * Builds the inventory's scrollable list of equipment or accessory slots, keeps one slot checked,
 * and mirrors that choice in the Info_Equipment panel. Tabs 0 to 3 draw equipment of item type
 * tab+1, and tab 4 draws accessories. Each redraw destroys the old slots and rebuilds slot_list.
 * MainDataManager messages redraw only the list that matches the current tab. The job-type and
 * order popups change the visibility or names of existing slots without rebuilding them.
 * selected_tab_idx, job_type, order_idx and slot_list are shared by all these paths.
 */
using UnityEngine;
using System.Collections.Generic;
using A;
using Util;

public class InvenEquipListController : MonoBehaviour {

	public UIGrid EquipGrid;
	public GameObject EquipPrefab;
	public GameObject EmptyLayer;

	public GameObject JobTypeFilter;
	public GameObject[] SlotTabs;
	
	/// <summary>
	/// Index of the active tab; 4 is the accessory tab and 0 to 3 are equipment tabs.
	/// </summary>
	int selected_tab_idx = 0;
	
	/// <summary>
	/// Slots made by the last draw; it stays null until the first draw, which the filter and order
	/// handlers check before using it.
	/// </summary>
	List<GameObject> slot_list;

	/// <summary>
	/// Registers three listeners on this object: equipment updates, accessory updates, and the
	/// reset message handled by setRecipeEnd.
	/// </summary>
	void Start () {
		MainDataManager.instance.addListener (MainDataManager.MESSAGE_LIST.MEQUIP_UPDATE, gameObject, () => {
			update_list();
		});
		MainDataManager.instance.addListener (MainDataManager.MESSAGE_LIST.MACC_UPDATE, gameObject, () => {
			update_acc_list();
		});
		MainDataManager.instance.addListener (MainDataManager.MESSAGE_LIST.MAKETRESET, gameObject, () => {
			setRecipeEnd();
		});
	}

	void Update () {
	
	}

	void update_list() {
		// The current selection is passed on so the redraw keeps the same item checked; on the
		// accessory tab the equipment redraw is skipped.
		long prev_select = MainDataManager.instance.GetSelectedUserItemSeq();

		if(selected_tab_idx!=4) {
			drawEquipItemList(prev_select);
		}
	}

	void update_acc_list() {
		long prev_select = MainDataManager.instance.GetSelectedUserAccessorySeq();
		if(selected_tab_idx==4) {
			drawEquipAccList(prev_select);
		}
	}

	/// <summary>
	/// 0 shows every job type; OnJobTypeChange sets 1 to 5.
	/// </summary>
	int job_type = 0;
	/// <summary>
	/// Sort mode 0 to 3 from OnOrderChange, passed to CompareTo and setName.
	/// </summary>
	int order_idx = 0;

	// 장비Item List
	void drawEquipItemList(long selected_user_item_seq)
	{
		clearEquips();

		slot_list = new List<GameObject>();

		// Tabs map to item types by an offset of one, so tab 0 asks for type 1 and tab 3 for type
		// 4.
		int type_idx=selected_tab_idx+1;

		List<UserItem> item_list = MainDataManager.instance.getUserItemListByType(type_idx);
		item_list.Sort (delegate(UserItem item1, UserItem item2) {
			return item1.CompareTo(item2, order_idx);
		});
		int option_display_idx = 0;
		// 리스트 상의 아이템 선택 효과를 위한 변수
		UserItem first_sel_item = null;
		GameObject first_sel_slot = null;
		foreach (UserItem item in item_list) {
			GameObject slot = (GameObject)GameObject.Instantiate (EquipPrefab);
			slot.transform.parent = EquipGrid.transform;
			slot.transform.localScale = new Vector3 (1, 1, 1);
			slot.GetComponent<UserEquipMiniInfoController> ().setUserItem (item, true);
			slot.GetComponent<UICheckbox> ().radioButtonRoot = gameObject.transform;
			// With the default order 0 the slot keeps the name setUserItem gave it.
			if(order_idx>0) {
				slot.GetComponent<UserEquipMiniInfoController> ().setName (order_idx);
			}

			slot_list.Add (slot);

			if(first_sel_slot==null) {
				first_sel_slot = slot;
			}

			// A seq of 0 means there was no prior selection, so the first sorted item becomes the
			// target on the first pass.
			if(selected_user_item_seq==0) {
				selected_user_item_seq = item.USER_ITEM_SEQ;
			}

			// Items outside the job filter still get a slot but it is hidden, so _OnJobTypeChange
			// can show it later without a redraw.
			if(item.JOB_TYPE == job_type || job_type==0) {
				slot.SetActive(true);
				if(item.USER_ITEM_SEQ==selected_user_item_seq) {
					first_sel_item = item;
					slot.GetComponent<UICheckbox>().isChecked = true;
				}
				option_display_idx++;
			} else {
				slot.SetActive(false);
			}

		}

		// 하나도 체크되지 않았을때
		if(first_sel_item==null) {
			// If the target was not found, the first sorted item and the first slot are checked
			// instead; with no items at all, a fresh UserItem goes to the info panel.
			if(item_list.Count>0) {
				first_sel_item = item_list[0];
				first_sel_slot.GetComponent<UICheckbox>().isChecked = true;
			}
		}

		setItemEmpty(first_sel_item!=null?first_sel_item:new UserItem());
		
		EquipGrid.Reposition ();
		
		Util.GameExtensions.ResetDraggablePanel(EquipGrid);
	}

	void setItemEmpty(UserItem item) {
		// The empty layer shows when the item's seq is 0; the item is then forwarded to the
		// equipment info panel if that object is found.
		EmptyLayer.SetActive (item.USER_ITEM_SEQ == 0);

		GameObject obj = RR.B("Camera/06_01_Inventory/Left/Info_Equipment");
		if (obj != null) {
			obj.GetComponent<InvenEquipInfoController> ().setUserItem (item);
		}
	}

	// 장비Item List
	void drawEquipAccList(long selected_acc_seq)
	{
		clearEquips();
		
		slot_list = new List<GameObject>();
		
		List<UserAccessory> item_list = MainDataManager.instance.userAccessoryList;
		item_list.Sort (delegate(UserAccessory acc1, UserAccessory acc2) {
			return acc1.CompareTo(acc2, order_idx);
		});


		int option_display_idx = 0;
		// 리스트 상의 아이템 선택 효과를 위한 변수
		GameObject sel_slot = null;
		UserAccessory sel_item = null;
		GameObject first_sel_slot = null;
		foreach (UserAccessory item in item_list) {
			// Accessory slots are placed by hand in one column: with a cellHeight of 100, the
			// third slot (index 2) sits at y -200, z -10.
			float poy = EquipGrid.cellHeight*option_display_idx*-1;
			GameObject slot = (GameObject)GameObject.Instantiate (EquipPrefab);
			slot.transform.parent = EquipGrid.transform;
			slot.transform.localScale = new Vector3 (1, 1, 1);
			slot.transform.localPosition = new Vector3 (0, poy, -10);

			// 악세서리 셋팅
			slot.GetComponent<UserEquipMiniInfoController> ().setUserAccessory (item, true);
			slot.GetComponent<UICheckbox> ().radioButtonRoot = gameObject.transform;
			if(order_idx>0) {
				slot.GetComponent<UserEquipMiniInfoController> ().setName (order_idx);
			}

			if(first_sel_slot==null) {
				first_sel_slot = slot;
			}

			// As in the equipment list, a seq of 0 adopts the first accessory; no job filter
			// applies here.
			if(selected_acc_seq==0) {
				selected_acc_seq = item.USER_ACCESSORY_SEQ;
			}

			if(selected_acc_seq==item.USER_ACCESSORY_SEQ) {
				sel_slot = slot;
				sel_item = item;
			}

			slot_list.Add(slot);
			
			option_display_idx++;
		}

		if(sel_item==null) {
			if(item_list.Count>0) {
				sel_item = item_list[0];
				sel_slot = first_sel_slot;
			}
		}

		// A non-empty slot_list means sel_slot was set, either by a seq match or by the first-slot
		// fallback.
		if(slot_list.Count>0) {
			sel_slot.GetComponent<UICheckbox>().isChecked = true;
		}

		setAccEmpty(item_list.Count>0?sel_item:new UserAccessory());
	}

	void setAccEmpty(UserAccessory acc) {
		EmptyLayer.SetActive (acc.USER_ACCESSORY_SEQ == 0);
		
		GameObject obj = RR.B("Camera/06_01_Inventory/Left/Info_Equipment");
		obj.GetComponent<InvenEquipInfoController> ().setUserAccessory (acc);
	}
	
	// 장비 삭제
	void clearEquips()
	{
		GameExtensions.DestroyChildren(EquipGrid);
	}

	void setTabAll() {
	}

	void setTab1() {
		setTabs (0);
	}
	void setTab2() {
		setTabs (1);
	}
	void setTab3() {
		setTabs (2);
	}
	void setTab4() {
		setTabs (3);
	}
	void setTab5() {
		setTabs (4);
	}
	void setTab6() {
		setTabs (5);
	}

	void setTabsFocus() {
		for (int i=0; i<SlotTabs.Length; i++) {
			// Focus is shown only on the selected tab and BG only on the others; tabs without a BG
			// child are skipped.
			SlotTabs [i].transform.FindChild ("Focus").gameObject.SetActive (i == selected_tab_idx);
			Transform bg = SlotTabs [i].transform.FindChild ("BG");
			if(bg!=null) {
				bg.gameObject.SetActive (i != selected_tab_idx);
			}
		}
	}

	void setTabs(int idx) {
		selected_tab_idx = idx;
		setTabsFocus ();

		// The job filter is shown only for equipment tabs.
		JobTypeFilter.SetActive(idx!=4);

		UIDraggablePanel draggable_scrollView = EquipGrid.transform.parent.GetComponent<UIDraggablePanel> ();
		draggable_scrollView.ResetPosition ();
		if (idx != 4) {
			// Passing 0 makes the new tab select its first entry.
			drawEquipItemList (0);
		} else {
			drawEquipAccList(0);
		}
	}

	void OnJobTypeChange(string type) {
		// A label that matches none of the checks below leaves job_type at 0, which shows every
		// job type.
		job_type = 0;
		if (type == MR.B("방어계열"))
			job_type = 1;
		if (type == MR.B("타격계열"))
			job_type = 2;
		if (type == MR.B("원거리계열"))
			job_type = 3;
		if (type == MR.B("마법계열"))
			job_type = 4;
		if (type == MR.B("회복계열"))
			job_type = 5;

		_OnJobTypeChange ();
	}

	void _OnJobTypeChange() {
		// Accessory slots are never filtered, and a null slot_list means nothing has been drawn
		// yet.
		if(selected_tab_idx == 4) return;

		if(slot_list==null) return;

		UIDraggablePanel draggable_scrollView = EquipGrid.transform.parent.GetComponent<UIDraggablePanel> ();
		draggable_scrollView.ResetPosition ();

		UserItem first_item = null;
		foreach (GameObject slot in slot_list) {
			UserItem item = slot.GetComponent<UserEquipMiniInfoController>().getUserItem();
			// Slots are only shown or hidden. The first visible slot is checked and sent to the
			// info panel, or a fresh UserItem is sent when none is visible.
			slot.SetActive(job_type==0 || item.JOB_TYPE == job_type);
			if(first_item==null) {
				if(job_type==0 || item.JOB_TYPE == job_type) {
					first_item = item;
					slot.GetComponent<UICheckbox>().isChecked = true;
				}
			}
		}
		EquipGrid.Reposition();

		setItemEmpty(first_item==null?new UserItem():first_item);
	}

	void OnOrderChange(string type) {
		// An unmatched label keeps the previous order_idx.
		if (type == MR.B("등급 높은 순"))
			order_idx = 0;
		if (type == MR.B("등급 낮은 순"))
			order_idx = 1;
		
		if (type == MR.B("레벨 높은 순"))
			order_idx = 2;
		if (type == MR.B("레벨 낮은 순"))
			order_idx = 3;

		_OnOrderChange ();
	}

	void _OnOrderChange() {
		if(slot_list==null) return;

		// Slot names are rewritten for the new order, then slot_list is sorted by those names
		// before the grid is repositioned; no slot is recreated.
		foreach (GameObject slot in slot_list) {
			slot.GetComponent<UserEquipMiniInfoController>().setName(order_idx);
		}

		slot_list.Sort (delegate(GameObject item1, GameObject item2) {
			return item1.name.CompareTo(item2.name);
		});


		EquipGrid.Reposition();
		
	}

	void setRecipeEnd() {
		// Ignored while the list is hidden.
		if (gameObject.activeInHierarchy == false) return;

		// Type and seq are read before unselectAll, so the values used are the ones selected
		// before the reset.
		string type = MainDataManager.instance.selected_mat_type;
		long seq    = MainDataManager.instance.selected_mat_seq;

		MainDataManager.instance.unselectAll();

		// Only ITEM and ACCESSORY refresh the info panel and the slots' check states; any other
		// type just clears the selection.
		if (type == "ITEM") {
			UserItem item = MainDataManager.instance.getUserItem (seq);
			setItemEmpty (item);
			foreach (GameObject slot in slot_list) {
				slot.GetComponent<UserEquipMiniInfoController>().setChecked(type, seq);
			}
		}
		if (type == "ACCESSORY") {
			UserAccessory acc = MainDataManager.instance.getUserAccessoryBySeq (seq);
			setAccEmpty(acc);
			foreach (GameObject slot in slot_list) {
				slot.GetComponent<UserEquipMiniInfoController>().setChecked(type, seq);
			}
		}
	}
}
