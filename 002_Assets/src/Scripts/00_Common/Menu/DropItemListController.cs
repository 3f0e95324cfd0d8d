/*
 * Lists the items a stage can drop as a horizontal row of item slots. On each enable it reads the
 * saved THEME value and calls MainDataManager.GetStageItems with setItemList as the callback.
 * setItemList clears the grid, sets the panel clipping and builds one ItemSlotController per item
 * at drawIndex times the grid cell width. selectItem is given to each slot as its handler and
 * unchecks every slot except the chosen one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class DropItemListController : MonoBehaviour {


	public GameObject slotGrid;
	public GameObject ItemSlot;

	private List<Item> itemList;

	/// <summary>
	/// Read once from the UIGrid on first use and then kept; zero means it has not been read yet.
	/// </summary>
	private float cellWidth = 0;
	private List<ItemSlotController> itemSlotList;

	private int drawIndex;

	public DropItemListController(){}
	
	void OnEnable () {
		loadStageItems();
	}
	

	private void loadStageItems()
	{
		int stage_index = LocalSaveData.get_int("THEME");

		MainDataManager.instance.GetStageItems(stage_index, new MainDataManager._getStageItems(setItemList));
	}
	
	public void setItemList(List<Item> itemList)
	{
		clearUnits();
		setClipping();

	    // Stored before the loop because makeItemSlot reads itemList.Count to find the last slot.
	    this.itemList = itemList;
		foreach(Item item in itemList)
		{
			makeItemSlot(item);
		}
	}

	private void clearUnits()
    {
		drawIndex = 0;
        this.itemSlotList = new List<ItemSlotController>(); 
        slotGrid.ClearChild();
    }

	private void makeItemSlot(Item item)
	{
		UserItem useritem = new UserItem();
		useritem.ITEM_IDX = item.ITEM_IDX;

		// Each drop is shown as a level-1 user item built from the item index alone.
		useritem.LEVEL = 1;

		if(cellWidth == 0)
		{
			cellWidth = slotGrid.GetComponent<UIGrid>().cellWidth;
		}

		// Slots are placed by hand rather than by the grid. With a cellWidth of 150, the third
		// slot (drawIndex 2) sits at x 300.
		float x = (drawIndex * cellWidth);

		GameObject _slot = new GameObject();
		_slot.transform.parent = slotGrid.transform;
		_slot.transform.localPosition = new Vector3(x , 0, -10);
		_slot.transform.localScale = new Vector3(1, 1, 1);
		
		ItemSlotController itemCtrl = _slot.AddComponent<ItemSlotController>();
		ItemSlotController isc = _slot.GetComponent<ItemSlotController>();

		bool isAutoExpand = false;
		// Only the first and last slots get isAutoExpand set to true.
		if(drawIndex == 0 || drawIndex == itemList.Count - 1)
		{
			isAutoExpand = true;
		}
		isc.setSlot(ItemSlot, useritem, isAutoExpand, new ItemController._eventHandler(selectItem), false);
		
		itemSlotList.Add(isc);

		drawIndex++;
	}

	private void setClipping () {
		UIPanel pn = slotGrid.transform.parent.gameObject.GetComponent<UIPanel>();
		
		if(pn != null)
		{
			float ScreenWidth = ScreenUtil.GetWidth();
			float itemWidth = 200;
			
			// The margin is half the screen minus half of a 200-wide item minus 20. On a 1280-wide
			// screen that is 640 - 100 - 20 = 520, and the panel is shifted left by the same
			// amount.
			float margin = ((ScreenWidth / 2) - (itemWidth/2) - 20);
			
			pn.clipRange = new Vector4(margin , 0, ScreenUtil.GetWidth(), 0);
			
			slotGrid.transform.parent.gameObject.transform.localPosition = new Vector3(-margin , 0, 0);
		}
	}

	public void selectItem (ItemController itemCtrl)
	{
		foreach(ItemSlotController sc in itemSlotList)
		{
			// Equals on the user items decides which slot stays as it is; every other slot is set
			// unchecked.
			if(sc.getUserItem().Equals(itemCtrl.getUserItem()))
			{
				continue;
			}
			sc.setCheckValue(false);
		}
	}

	public string fillZero(int rank)
	{
		// Keeps the last two digits: 7 gives 07 and 123 gives 23.
		string num = "00" + rank;
		return num.Substring(num.Length - 2);
	}
	
}
