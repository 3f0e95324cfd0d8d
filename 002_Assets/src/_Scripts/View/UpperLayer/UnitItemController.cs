/*
 * Shows a horizontal strip of the player's unequipped items so one can be picked and equipped on
 * the selected unit. It leaves out the item already selected in MainDataManager and items with
 * EQUIP_SLOT 3. Enabling rebuilds the strip in a coroutine, and two popup lists then filter by
 * item type and change the order, both by repositioning the children of slotGrid sorted by name.
 * setClipping shifts and clips the parent panel differently depending on whether a selected item
 * exists to compare against. changeEquip sends the checked item to MainDataManager, and the
 * UPGRADE_ITEM event closes the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameCore;

public class UnitItemController : MonoBehaviour
{

    public GameObject slotGrid;
	public GameObject ItemSlot;

	public UIPopupList list1;
	public UIPopupList list2;

	private List<UserItem> userItemList;
	/// <summary>
	/// Read from MainDataManager on each draw. A value of 0 excludes nothing, sets no compare item
	/// and picks the wider clip layout.
	/// </summary>
	private long selectedUserItemSeq;
	
    /// <summary>
    /// Reset on enable, so the next call of each popup handler only stores the choice and does not
    /// lay out the freshly drawn strip again.
    /// </summary>
    bool firstTypeSelectLoad = false;
    bool firstSelectLoad = false;
	private float cellWidth;
	
	private List<ItemSlotController> itemSlotList;
	private int drawIndex;
	
	/// <summary>
	/// 0 shows every item; 1 to 4 are compared against each item's TYPE.
	/// </summary>
	private int showItemType = 0;


    void OnEnable()
    {
        firstTypeSelectLoad = false;
        firstSelectLoad = false;

        list1.selection = Localizer.Translate("전체");
        list2.selection = Localizer.Translate("등급 높은 순");

        drawItemList();
    }

    void Start()
    {
        MainDataManager.instance.Subscribe(Defines.MPEvent.UPGRADE_ITEM, gameObject, doneUpdate);
    }
	
	void drawItemList()
	{
		// Cached for layout, because every slot is placed at x = index * cellWidth.
		cellWidth = slotGrid.GetComponent<UIGrid>().cellWidth;
		
		clearUnits();
		
		
		selectedUserItemSeq = MainDataManager.instance.GetSelectedUserItemSeq();

		// 캐릭터에 장착하지 않은 아이템 리스트 취득
		userItemList = new List<UserItem>(MainDataManager.instance.GetUnEquipItemList());

		// The sort runs on a copy of the manager's list, so the manager's own list is not
		// reordered.
		userItemList.Sort((UserItem a, UserItem b) => { return a.CompareTo(b); });
			
			
		StartCoroutine(lateDraw(userItemList));

	}
	
	void clearUnits()
	{
		itemSlotList = new List<ItemSlotController>();
		Util.GameExtensions.DestroyChildren(slotGrid);
		drawIndex = 0;
	}
	
	
	IEnumerator lateDraw(List<UserItem> userItemList) {
		for(int i = 0;i < userItemList.Count; i ++) {
			
			UserItem userItem = userItemList[i];
			// Skips the item that slots are compared against.
			if(selectedUserItemSeq != userItem.USER_ITEM_SEQ) {
				//보석 제외
				if(userItem.EQUIP_SLOT != 3){					
					makeItemSlot(userItem, i);
					// Yields only when a slot is made at source index 0, 10, 20 and so on. Slots
					// made at other indices do not trigger a yield.
					if(i % 10 == 0)
						yield return 0;
				}
			}
			
		}
		yield return 0;
        // Clipping is applied once all slots exist.
        setClipping();
	}
	
	
	
	void makeItemSlot(UserItem userItem, int idx)
	{
		// For example, with cellWidth 200 the fourth slot (drawIndex 3) sits at x = 600.
		float gapX = drawIndex * cellWidth;
		GameObject cell = new GameObject();
		cell.transform.parent = slotGrid.transform;
		cell.transform.localPosition = new Vector3(gapX, 0, -10);
		cell.transform.localScale = new Vector3(1f, 1f, 1f);
		ItemSlotController itemSlot = cell.AddComponent<ItemSlotController>();

		ItemSlotController itemSlotCtrl = cell.GetComponent<ItemSlotController>();
		
		bool isAlways = false;
		// The first slot and the slot at drawIndex Count - 2 of the full sorted list get isAlways.
		// Filtering and reordering recompute this for the first and last visible slots.
		if (drawIndex == 0 || drawIndex == userItemList.Count - 2) {               
			isAlways = true;
		}        
		
		// Every slot gets the selected item to compare against, or null when none is selected.
		if (selectedUserItemSeq > 0) {
			UserItem selecteUserItem = MainDataManager.instance.getUserItem(selectedUserItemSeq);                
			itemSlotCtrl.setCompareItem(selecteUserItem);
		}else{
			itemSlotCtrl.setCompareItem(null);
		}

		itemSlotCtrl.setSlot(ItemSlot, userItem, isAlways, selectItem, false);
		itemSlotList.Add(itemSlotCtrl);
		
		drawIndex++;
	}

	public void OnItemTypeChange(string mSelectedItem)
	{
        // The text is trimmed before it is compared with the translated labels. Any text that
        // matches none of them falls back to 0.
        mSelectedItem = mSelectedItem.Trim();
        Debug.Log("mSelectedItem : [" + mSelectedItem + "] [" + Localizer.Translate("물리공격") + "]" );

		if (mSelectedItem.Equals(Localizer.Translate("물리공격"))) { //물리 공격
			showItemType = 1;
		}
		else if (mSelectedItem.Equals(Localizer.Translate("마법공격"))) { //마법 공격
			showItemType = 2;
		}
		else if (mSelectedItem.Equals(Localizer.Translate("물리방어"))) { //물리 방어
			showItemType = 3;
		}
		else if (mSelectedItem.Equals(Localizer.Translate("마법방어"))) { //마법 방어
			showItemType = 4;
		}
		else { //"전체"
			showItemType = 0;
		}
		Debug.Log("showItemType : " + showItemType);

		// The first call after enabling only records the choice.
		if (firstTypeSelectLoad) setShowItemType();
		firstTypeSelectLoad = true;
	}

	
	void setShowItemType(){
		if (itemSlotList == null) return;
		
		int slotIdx = 0;

		ItemSlotController firstItem = null;
		ItemSlotController lastItem = null;
		
		Transform slotTransform = slotGrid.transform;
        List<Transform> child = new List<Transform>();
        for (int i = 0; i < slotTransform.childCount; i++)
        {
            Transform t = slotTransform.GetChild(i);
            child.Add(t);
        }
        // Children are handled in name order, so after setChangeName the filtered layout follows
        // the chosen order.
        child.Sort(SortByName);
		
				
        for (int i = 0; i < child.Count;i ++ )
        {
            Transform childT = child[i];
			ItemSlotController ic = childT.gameObject.GetComponent<ItemSlotController>();
			
			ItemSlotController showItemSlot = null;
			if (showItemType == 0){
				ic.gameObject.SetActive(true);
				showItemSlot = ic;               
			}else{
				Debug.Log("S : " + showItemType + "  " + ic.getUserItem().TYPE);
				if (showItemType == ic.getUserItem().TYPE){
					ic.gameObject.SetActive(true);
					showItemSlot = ic;  
				}else{
					ic.gameObject.SetActive(false);
				}
			}

			if (showItemSlot != null){
				// Visible slots are packed from the left. With filter 1 and children A(1), B(2),
				// C(1), A goes to 0, C to cellWidth, and B is hidden.
				showItemSlot.transform.localPosition = new Vector3(slotIdx * cellWidth, 0, -10);
				slotIdx++;
				
				if (firstItem == null) {
					firstItem = showItemSlot;
				}

				lastItem = showItemSlot;
			}
		}
		
		
		if (firstItem != null) {
			firstItem.setAlways(true);
		}        
		
		if (lastItem != null) {
			lastItem.setAlways(true);
		}
		
		setClipping();
	}
	
    public void OnOrderChange(string mSelectedItem)
    {
        int flag = 0;
        // The choices map to 0 to 3, and any other text maps to 0.
        if (mSelectedItem.Equals(Localizer.Translate("등급높은순")))  {//"등급높은순"
            flag = 0;
        }
        else if (mSelectedItem.Equals(Localizer.Translate("등급 낮은 순"))) { //"등급낮은순"
            flag = 1;
        }
        else if (mSelectedItem.Equals(Localizer.Translate("레벨 높은 순"))){ //"레벨높은순"
            flag = 2;
        }
        else if (mSelectedItem.Equals(Localizer.Translate("레벨 낮은 순"))){ //"레벨낮은순"
            flag = 3;
        }
        else {
            flag = 0;
        }

        // Like the type handler, the first call after enabling only records the choice.
        if (firstSelectLoad) setChangeName(flag);
        firstSelectLoad = true;
    }
	
    /// <summary>
    /// Compares GameObject names with the culture-sensitive string.Compare; both layout passes rely
    /// on it.
    /// </summary>
    public static int SortByName(Transform a, Transform b)
    {
        return string.Compare(a.name, b.name);
    }
	
	void setChangeName(int orderIdx){
		
		if (itemSlotList == null) return;
		
		foreach (ItemSlotController item in itemSlotList) {
			// Each slot gets setName with the order index, and the active children are then laid
			// out by name.
			item.setName(orderIdx, false);
		}

		Transform nameTransform = slotGrid.transform;

		List<Transform> child = new List<Transform>();
		for (int i = 0; i < nameTransform.childCount; i++){
			Transform t = nameTransform.GetChild(i);
			// Hidden slots are skipped, so the type filter stays in effect.
			if (t.gameObject.activeSelf){
				child.Add(t);
			}
		}

		child.Sort(SortByName);


		int childCnt = child.Count;
		for (int i = 0; i < childCnt; i++){
			child[i].localPosition = new Vector3(i * cellWidth, 0, -10);
		}

		// The first and last slots in the new order get setAlways(true).
		if (child.Count > 0){
			child[0].gameObject.GetComponent<ItemSlotController>().setAlways(true);

			child[child.Count - 1].gameObject.GetComponent<ItemSlotController>().setAlways(true);
		}   
		
		setClipping();
	}
	
    private void setClipping()
    {
        // Example with ScreenUtil.C() at 1280: tempCon = 640 - 95 - 20 = 525, so the clip range
        // starts at x 525 with width 1280 and the parent moves to x -525.
        if (selectedUserItemSeq == 0)
        {
            //페널사이즈 조절
            UIPanel panel = slotGrid.transform.parent.gameObject.GetComponent<UIPanel>();
            if (panel != null)
            {
				float item = 190f;
				float clipMargin = 20f;

                float tempCon = ((ScreenUtil.C() / 2) - item / 2 - clipMargin);

                panel.clipRange = new Vector4(tempCon
                                              , 0, ScreenUtil.C(), 0);

                slotGrid.transform.parent.gameObject.transform.localPosition = new Vector3(-tempCon, 0, -1);
            }
        }
        else {
            UIPanel panel = slotGrid.transform.parent.gameObject.GetComponent<UIPanel>();

			float margin = 240f;
			float comparePx = 190f;
			
			float endPx = ScreenUtil.C();
            
            // Example with ScreenUtil.C() at 1280: center = -640 + 240 + 95 = -305, the clip x is
            // 305 + 95 + 20 = 420 with width 1040, and the parent sits at x -305.
            float center = -(endPx/2) + margin + (comparePx/2);
            
            float itemClipMargin = 20f;
            panel.clipRange = new Vector4(-center+(comparePx/2) + itemClipMargin
			                              , 0, (endPx - margin), 0);

            slotGrid.transform.parent.gameObject.transform.localPosition = new Vector3(center, 0, -1);
        }

    }

    /// <summary>
    /// First is the active slot at exactly x 0, and last is the active slot with the largest x.
    /// </summary>
    void setAlways()
    {
        ItemSlotController firstItem = null;
        ItemSlotController lastItem = null;

        foreach (ItemSlotController ic in itemSlotList)
        {

            if (ic.gameObject.activeSelf)
            {

                float xPos = ic.gameObject.transform.localPosition.x;
                if (xPos == 0)
                {
                    firstItem = ic;
                }


                if (lastItem == null)
                {
                    lastItem = ic;
                }


                if (lastItem.gameObject.transform.localPosition.x < xPos)
                {
                    lastItem = ic;
                }

            }
   
        }

        firstItem.setAlways(true);
        lastItem.setAlways(true);
    }

    /// <summary>
    /// Returns the last checked slot's item, while getSelectedItem below returns the first; with at
    /// most one slot checked they agree.
    /// </summary>
    public UserItem getSelectedUserItem()
    {
        UserItem selecteUserItem = null;
        foreach (ItemSlotController ic in itemSlotList)
        {
            if (ic.getCheckValue())
            {
                selecteUserItem = ic.getUserItem();
            }
        }
        return selecteUserItem;

    }
    /// <summary>
    /// Click callback given to every slot. It unchecks every slot holding a different item, which
    /// keeps a single selection.
    /// </summary>
    public void selectItem(ItemController itemCtrl)
    {
        foreach (ItemSlotController ic in itemSlotList)
        {
            if (!ic.getUserItem().Equals(itemCtrl.getUserItem()))
            {
                ic.setCheckValue(false);
            }
        }
    }

    public UserItem getSelectedItem()
    {
        foreach (ItemSlotController ic in itemSlotList)
        {
            if (ic.getCheckValue())
            {
                return ic.getUserItem();
            }
        }
        return null;
    }

    public void changeEquip()
    {
        UserItem user_item = getSelectedUserItem();
        if (user_item != null)
        {
            // The target slot and unit come from MainDataManager's current selection, and no
            // callback is passed.
            int equipSlot = MainDataManager.instance.GetSelectedEquipSlot();
            long unitSeq = MainDataManager.instance.getSelectUnitSeq();
			MainDataManager.instance.EquipItem(user_item.USER_ITEM_SEQ, unitSeq, equipSlot, null);
        }
        else
        {
            MainViewController.ToastAlert(Localizer.Translate("착용할 장비를 선택하세요."));
        }

    }

    /// <summary>
    /// Runs on UPGRADE_ITEM and closes the panel.
    /// </summary>
    public void doneUpdate()
    {
        gameObject.SetActive(false);
    }
}
