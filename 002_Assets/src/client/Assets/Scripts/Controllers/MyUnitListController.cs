/*
 * Shows the player's units as cards keyed by UNIT_SEQ. The list comes from gkp() when is_hero_list
 * is set and from glk() otherwise. Start sorts the list with CompareToType0 and creates every card
 * in a coroutine, which calls drawload after 0.01 seconds. After that, battle-manager events and
 * OnEnable call UpdateList, which updates existing cards, adds missing ones and destroys cards for
 * units that are gone, and then lays out the grid again. Filter buttons call the setHeroType
 * wrappers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using A;
using Util;

public partial class MyUnitListController : MonoBehaviour {
	public UIGrid UnitGrid;
	public GameObject UnitPrefab;
	public GameObject BtnLayer;
    public DragController dragController;

    private int d_idx;
	private Dictionary<long, UnitCardController> unitCardMap;

	public bool is_hero_list = true;

	public UIPopupList Sort1PopupList;
	public UIPopupList Sort2PopupList;
	string sort2 = string.Empty;
	
	void Start() {
		drawUnitList();

		MainDataManager.GetBattleManager().B(TBB.HZ.C, gameObject, UpdateList);
		MainDataManager.GetBattleManager().B(TBB.HZ.J, gameObject, UpdateList);
	}

	void OnEnable() {
		// unitCardMap stays null until Start draws the list, so the first enable does nothing.
		// Later enables refresh the list, reset the filter to 0 and reset the sort selection.
		if (unitCardMap != null) {
			UpdateList();

			setHeroType(0);
			Sort2PopupList.selection = MR.B("등급 높은 순");
			// The order is reapplied only when an earlier sort2 exists and differs from the
			// default selection.
			if (sort2 != string.Empty && sort2 != Sort2PopupList.selection) {
				OnOrderChange(Sort2PopupList.selection);
			}
		}
	}

	void UpdateList() {
		// Updates are skipped while the object is hidden. The next OnEnable catches up.
		if (!gameObject.activeInHierarchy) {
			return;
		}

		List<UnitInfo> unitList = null;

		if (is_hero_list) {
			unitList = MainDataManager.GetBattleManager().gkp();
		} else {
			unitList = MainDataManager.GetBattleManager().glk();
		}

		Dictionary<long, bool> current_map = new Dictionary<long, bool> ();

		foreach (UnitInfo unitInfo in unitList) {
			if (unitCardMap.ContainsKey(unitInfo.UNIT_SEQ)) {
				UnitCardController unitCardController = unitCardMap[unitInfo.UNIT_SEQ];
				unitCardController.updateUnit(unitInfo);

			} else {
				// A new card is placed at index 10 for now. Reposition at the end lays it out
				// again.
				makeUnitCard(unitInfo,10);
				UnitCardController unitCardController = unitCardMap[unitInfo.UNIT_SEQ];
				unitCardController.setUnit(unitInfo);
			}

			current_map [unitInfo.UNIT_SEQ] = true;
		}

		List<long> delete_list = new List<long> ();

		foreach (KeyValuePair<long, UnitCardController> pair in unitCardMap) {
			if (!current_map.ContainsKey (pair.Key)) {
				// Destroy takes effect at the end of the frame, so the card is hidden at once.
				pair.Value.gameObject.SetActive(false);
				GameObject.Destroy (pair.Value.gameObject);

				delete_list.Add (pair.Key);
			}
		}

		// Keys are removed after the loop, because removing them while iterating unitCardMap would
		// throw.
		foreach (long idx in delete_list) {
			unitCardMap.Remove (idx);
		}

		UnitReposition ();
		UnitGrid.transform.parent.gameObject.GetComponent<UIDraggablePanel> ().ResetPosition();
	}

	void setUnitEquipUpdate(UnitInfo unitInfo) {
		UnitCardController unitCardController = unitCardMap[unitInfo.UNIT_SEQ];
		unitCardController.setUnitEquipUpdate(unitInfo);
	}
	
	public void setUnitUpdate(UnitInfo unitInfo) {
		if (unitCardMap != null) {
            if (unitCardMap.ContainsKey(unitInfo.UNIT_SEQ)) {
				UnitCardController unitCardController = this.unitCardMap[unitInfo.UNIT_SEQ];
				unitCardController.setUnit(unitInfo);
			}
		}
	}

	public void setUnitEquipInfoUpdate() {
        if (unitCardMap != null) {
			BtnLayer.SendMessage("checkNew");
		    foreach (KeyValuePair<long, UnitCardController> pair in unitCardMap) {
			    // Every card gets setUnitEquipUpdate with null after the buttons are told to check
			    // for new items.
			    pair.Value.setUnitEquipUpdate(null);
		    }
		}
	}

	void drawUnitList() {
		clearUnits();

		unitCardMap = new Dictionary<long, UnitCardController>();
		List<UnitInfo> unitList = null;

		if (is_hero_list) {
			unitList = MainDataManager.GetBattleManager().gkp();
		} else {
			unitList = MainDataManager.GetBattleManager().glk();
		}
		// The list is sorted once, before drawing. UpdateList does not sort again.
		unitList.Sort(UnitInfo.CompareToType0);

		StartCoroutine(lateDraw(unitList));
	}

	IEnumerator lateDraw(List<UnitInfo> unitList) {
		foreach (UnitInfo unitInfo in unitList) {
			{
				makeUnitCard(unitInfo,d_idx);
				UnitCardController unitCardController = unitCardMap[unitInfo.UNIT_SEQ];
                // Cards are only marked with DrawStart here. drawload runs after the short wait.
                unitCardController.DrawStart = true;
			}
		}

		yield return new WaitForSeconds(0.01f);
		drawload();
	}

	void clearUnits() {
		GameExtensions.DestroyChildren(UnitGrid);
	}

	void makeUnitCard(UnitInfo unitInfo,int d_idx) {
		GameObject obj = (GameObject)Instantiate(UnitPrefab);
		obj.transform.parent = UnitGrid.transform;
		// The card is placed by grid index. With maxPerLine 5, cellWidth 100, cellHeight 120 and
		// index 7, x = (7 % 5) * 100 = 200 and y = -(7 / 5) * 120 = -120. maxPerLine must not be
		// 0, because the integer % and / would throw.
		obj.transform.localPosition = new Vector3(d_idx % UnitGrid.maxPerLine * UnitGrid.cellWidth, 
            d_idx / UnitGrid.maxPerLine * UnitGrid.cellHeight * -1.0f, -10f);
		obj.transform.localScale = new Vector3(1f, 1f, 1f);

		unitCardMap[unitInfo.UNIT_SEQ] = obj.GetComponent<UnitCardController>();
	}

	void UnitReposition() {
		UnitGrid.Reposition();
	}

	/// <summary>
	/// These methods take no arguments so that each filter button can call setHeroType with a fixed
	/// value from 0 to 5.
	/// </summary>
	void setHeroTypeAll() {
        setHeroType(0);
	}
	void setHeroType1() {

		setHeroType(1);
	}
	void setHeroType2() {
        setHeroType(2);
	}


    void setHeroType3()
    {
        setHeroType(3);
    }

    void setHeroType4()
    {
        setHeroType(4);
    }

    void setHeroType5()
    {
        setHeroType(5);
    }
}
