/*
 * Builds a vertical list of accessory rows, one per unit, each time the object is enabled. Units
 * come from MainDataManager sorted by CompareTo and are instantiated in a coroutine that yields
 * from time to time, so a long list is not built in one frame. When an accessory is picked, every
 * row shows its pointer, and the SELECT_USER_ACCESSORY event hides them again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using A;

public class UnitAccessoryListController : MonoBehaviour
{
    public UIGrid gridSlot;
	public GameObject unitAccessoryObject;
	private int drawIndex = 0;
    List<UnitAccessoryInfoController> unitAccessoryList = null;

	void Start()
    {
		MainDataManager.instance.Subscribe(Defines.MPEvent.SELECT_USER_ACCESSORY, gameObject, endPointer);
    }

	void OnEnable()
    {
        drawUnitList();
    }
	
	private void drawUnitList()
	{
        Util.GameExtensions.DestroyChildren(gridSlot);
		
		drawIndex = 0;
        unitAccessoryList = new List<UnitAccessoryInfoController>();
		List<UnitInfo> userItemList = MainDataManager.instance.GetAllUnits();
        userItemList.Sort((UnitInfo a, UnitInfo b) => { return a.CompareTo(b); });
		StartCoroutine(lateDraw(userItemList));
		
	}
	
	IEnumerator lateDraw(List<UnitInfo> unitList){
		// Waits one frame before creating the first row.
		yield return 0;
		for(int  i = 0;i<unitList.Count;i++){
			UnitInfo unit = unitList[i];
			// Units with JOB_TYPE 10 get no row.
			if(unit.JOB_TYPE != 10) {
				makeMemberSlot(unit);
			}
			
			// Yields after indices 0, 10, 20 and so on, counting skipped units too.
			if(i % 10 == 0) yield return 0;
		}
		yield return 0;
	}
	
	private void makeMemberSlot(UnitInfo unit)
	{
		// Units with HERO_IDX of 10000 or more are skipped as well.
		if(unit.HERO_IDX >= 10000) return;
		GameObject cell = (GameObject)Instantiate(unitAccessoryObject);
		cell.transform.parent = gridSlot.transform;
		// Rows are stacked 130 apart going down, so the third row (drawIndex 2) sits at y = -260.
		cell.transform.localPosition = new Vector3(0, drawIndex * -130, -10);
		cell.transform.localScale = new Vector3(1f, 1f, 1f);
		drawIndex++;
		
		cell.GetComponent<UnitAccessoryInfoController>().setUnit(unit);
		unitAccessoryList.Add(cell.GetComponent<UnitAccessoryInfoController>());
	}
	
	public void setSelectView(UserAccessory userAccessory)
	{
		MainDataManager.instance.SelectUserAccessory(userAccessory.USER_ACCESSORY_SEQ);
        foreach (UnitAccessoryInfoController unitController in unitAccessoryList)
        {
            unitController.setSelectView();
        }
	}
	
	public void endPointer(){
        // Guards against the event arriving before any rows have been drawn.
        if (unitAccessoryList == null)
        {
			return;
		}
        foreach (UnitAccessoryInfoController unitController in unitAccessoryList)
        {
            unitController.endPointer();
        }
	}
}
