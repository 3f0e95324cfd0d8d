/*
 * Lists every unit except FABLED ones as UnitItemInfoController rows, rebuilt each time the object
 * is enabled. A coroutine creates the rows: it waits one frame first, then yields every tenth
 * index, so a long list is spread over several frames. setSelectView and endPointer walk the kept
 * list of row controllers to show or hide every row's pointers, and endPointer also runs on
 * UNIT_ITEM_MANAGE updates.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using A;
using Util;

public class UnitItemListController : MonoBehaviour
{
	public UIGrid gridSlot;
	public GameObject unitItemObject;
	
	private int drawIndex = 0;
	List<UnitItemInfoController> unitItemList;

	// Use this for initialization
	void Start () 
	{
		MainDataManager.instance.Subscribe(DataObserver.Type.UNIT_ITEM_MANAGE, this.gameObject, endPointer);
	}

	void OnEnable()
	{
		drawUnitList();
	}

	void drawUnitList()
	{
		GameExtensions.DestroyChildren(gridSlot);
		
		drawIndex = 0;
		unitItemList = new List<UnitItemInfoController>();
		
		List<UnitInfo> unitList = MainDataManager.instance.GetAllUnits();
		
		unitList.Sort((UnitInfo first, UnitInfo second) => {	return first.CompareTo(second); } );
		
		// Rows only appear from the next frame on, so unitItemList is still empty right after
		// enabling.
		Coroutine xxx = StartCoroutine (lateDraw(unitList));
	}

	IEnumerator lateDraw(List<UnitInfo> unitList) {
		yield return null;

		for(int i=0; i<unitList.Count; i++) {
			UnitInfo unitInfo = unitList[i];
			
			if(unitInfo.JOB_TYPE == (int)Constant.JobType.FABLED) continue;
			
			makeMemberSlot(unitInfo);
			
			// i also counts skipped units, so pauses fall at indexes 0, 10, 20; index 0 yields
			// right after the first row.
			if(i%10 == 0) yield return null;
		}
	}
	
	void makeMemberSlot(UnitInfo unit) {
		//동료용 슬롯 Instance;
		GameObject slot = (GameObject)GameObject.Instantiate(unitItemObject);
		slot.transform.parent = gridSlot.transform;
		// Spacing follows drawIndex, not i, so the third row drawn sits at y = -260 however many
		// units were skipped.
		slot.transform.localPosition = new Vector3(0, drawIndex*-130, -10);
		slot.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		drawIndex++;
		
		slot.GetComponent<UnitItemInfoController>().setUnit(unit);
		unitItemList.Add(slot.GetComponent<UnitItemInfoController>());
	}
	
	public void setSelectView(UserItem userItem) {
		MainDataManager.instance.SelectUserItem(userItem.USER_ITEM_SEQ);
		
		foreach(UnitItemInfoController uitem in unitItemList) {
			uitem.setSelectView();
		}
	}
	
	public void endPointer() {
		// The list is null until the first enable has drawn it.
		if(unitItemList == null) return;

		foreach(UnitItemInfoController uitem in unitItemList) {
			uitem.endPointer();
		}
	}
}
