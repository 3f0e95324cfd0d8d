/*
 * Builds the bag grid of the player's items and keeps its filtering, sorting and selection state.
 * The list is drawn only while the object is enabled. Enabling it and USER_INFO events lead to
 * setItemList, which rebuilds every slot in a coroutine, a few per frame. Filter and sort
 * drop-downs change each slot's visibility or name, then repack the grid and reset the clip panel.
 * Selecting a slot opens the item info popup, and the upgrade and sell paths store the chosen item
 * before handing off to other controllers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Util;
using SellUserItemResult = A.SMB;
using MainQuestInfo = A.UserInfo;

/// <summary>
/// 아이템 리스트
/// </summary>
public class ItemListController : MonoBehaviour {

	public GameObject slotGrid;
	public GameObject ItemSlot;
	public UILabel itemCountLabel;
	public UISlider itemCountSlider;
	public MenuController menuController;
	public GameObject EmptyLayer;
	public MainUserItemInfoController itemInfoPopupController;

	private List<UserItem> userItemList;
	private int showItemType  = 0;
	/// <summary>
	/// Set while the object is enabled; setItemList does nothing when it is false, so events
	/// received while hidden are ignored.
	/// </summary>
	private bool is_show = false;
	
	/// <summary>
	/// Counts only visible slots, and drives both slot placement and whether the empty layer shows.
	/// </summary>
	private int dpIdx = 0;
	private float cellWidth = 0;

	private List<ItemSlotController> itemSlotList;
	/// <summary>
	/// Each flag makes the first call from its drop-down only record the choice, so the
	/// already-drawn list is not refiltered or re-sorted.
	/// </summary>
	private bool firstTypeSelectLoad = false;
	private bool firstSelectLoad = false;
	private UserItem sellingItem;

	void OnEnable () {
		is_show = true;
		setItemList();
	}

	void OnDisable () {
		if(this.itemSlotList != null){
			foreach(ItemSlotController itemSlot in this.itemSlotList){
				// Clears the "new" mark on every slot once the list has been seen and closed.
				itemSlot.isNew = false;
			}
		}
		is_show = false;
	}	

	void Start () {
		MainDataManager.instance.AddEvent(DATA_EVENT_TYPE.USER_INFO, gameObject, new MainDataManager.OnEvent(setItemList));
		MainDataManager.instance.AddEvent(DATA_EVENT_TYPE.PARTY_INFO, gameObject, new MainDataManager.OnEvent(setItemCount));	
	}
	
	private void setItemList(){

		if(is_show){

			userItemList = MainDataManager.instance.getUserItemList();
			// With an empty list the object deactivates itself. That runs OnDisable and clears
			// is_show, so later events skip the redraw until the object is enabled again.
			this.gameObject.SetActive(userItemList.Count > 0);		
			this.setItemCount();
			
			this.drawItemList();

		}

	}

	/// <summary>
	/// Reads userItemList, so it depends on setItemList having filled it. The label shows the count
	/// against ITEM_COUNT as the maximum, e.g. "12/30".
	/// </summary>
	public void setItemCount(){
		MainQuestInfo userInfo = MainDataManager.instance.getQuestMainMenuInfo();
		int itemBagMaxCount = userInfo.ITEM_COUNT;
		int itemCount = userItemList.Count;
		this.itemCountLabel.text = itemCount+"/"+itemBagMaxCount;
		float slidValue = itemCount/(float)itemBagMaxCount;
		if(slidValue >= 1.0f){
			slidValue = 1.0f;
		}
	}

	private void drawItemList() {
		itemSlotList = new List<ItemSlotController>();
		GameExtensions.DestroyChildren(slotGrid);
		// The coroutine runs on MainDataManager rather than on this component.
		MainDataManager.instance.StartCoroutine(lateDraw(userItemList));
	}

	IEnumerator lateDraw(List<UserItem> userItemList ) {
		this.dpIdx = 0;

		// Yields after indices 0, 10, 20 and so on, so with 25 items the slots are made over four
		// frames before the empty layer is updated.
		for(int i = 0 ; i < userItemList.Count ; i++) {
			UserItem item = userItemList[i];
			makeItemSlot(item,i);		
			if(i%10 == 0){
				yield return 0;
			}
		}
		yield return 0;
		this.setEmptyLayer();
	}

	private void setEmptyLayer(){		
		this.EmptyLayer.SetActive(this.dpIdx == 0);
	}
	
	private void makeItemSlot(UserItem userItem, int idx) {
		if(this.cellWidth == 0){
			this.cellWidth = this.slotGrid.GetComponent<UIGrid>().cellWidth;
		}

		// Lays out five columns 100 apart and rows 145 downward by visible index, e.g. dpIdx 7
		// goes to (200, -145). Hidden slots do not advance dpIdx, so the next visible slot takes
		// the same place.
		float cellX = (this.dpIdx % 5) * 100;
		float cellY = (this.dpIdx / 5) * -145;

		GameObject itemSlotObject = new GameObject();
		itemSlotObject.transform.parent = slotGrid.transform;
		itemSlotObject.transform.localPosition = new Vector3(cellX,cellY,-10);
		itemSlotObject.transform.localScale = new Vector3(1,1,1);

		ItemSlotController itemSlotCtrl = itemSlotObject.AddComponent<ItemSlotController>();
		itemSlotCtrl = itemSlotObject.GetComponent<ItemSlotController>();
		bool isLocked = false;
		// Slots are never locked here, and selectItem is their selection callback.
		itemSlotCtrl.setSlot(ItemSlot, userItem, isLocked, selectItem, false);

		this.itemSlotList.Add(itemSlotCtrl);
		bool isDisplay = chekDisplay(itemSlotCtrl);
		if(isDisplay){
			this.dpIdx++;
		}
	}

	/// <summary>
	/// Selects the item.
	/// </summary>
	/// <param name="itemCtrl">Item ctrl.</param>
	public void selectItem(ItemController itemCtrl) {
		// Unchecks every slot whose item differs from the chosen one, so at most the chosen slot
		// keeps its check.
		foreach(ItemSlotController itemSlotCtrl in this.itemSlotList){
			if(!itemSlotCtrl.getUserItem().Equals(itemCtrl.getUserItem())){
				itemSlotCtrl.setCheckValue(false);
			}
		}

		this.itemInfoPopupController.gameObject.SetActive(true);
		this.itemInfoPopupController.setItemInfo(itemCtrl.getUserItem());
	}

	/// <summary>
	/// 체크된 아이템을 받아옴
	/// </summary>
	/// <returns>The selected item.</returns>
	public UserItem getSelectedItem() {
		// Returns the first checked slot's item in list order, or null when none is checked or the
		// list is empty.
		foreach(ItemSlotController itemSlotCtrl in this.itemSlotList){
			if(itemSlotCtrl.getCheckValue()){
				return itemSlotCtrl.getUserItem();
			}
		}
		return null;			
	}				

	/// <summary>
	/// 아이템타입별 조회
	/// </summary>
	/// <param name="mSelectedItem">Index.</param>
	public void OnItemTypeChange(string mSelectedItem) {
		// Maps the localized drop-down text to item types 1 to 4; any other text gives 0, which
		// shows all items.
		this.showItemType = mSelectedItem.Equals(MultiLang.getInstance().get("물리공격")) ? 1 :
							mSelectedItem.Equals(MultiLang.getInstance().get("마법공격")) ? 2 :
							mSelectedItem.Equals(MultiLang.getInstance().get("물리방어")) ? 3 :
							mSelectedItem.Equals(MultiLang.getInstance().get("마법방어")) ? 4 : 0;
		if(this.firstTypeSelectLoad){
			this.setShowItemType();
		}
		this.firstTypeSelectLoad = true;
	}
	
	/// <summary>
	/// 아이템 타입에 따라 디스플레이 여부를 판단 true : display
	/// </summary>
	/// <returns><c>true</c>, if display was chekDisplayed, <c>false</c> otherwise.</returns>
	/// <param name="itemSlotCtrl">Item slot.</param>
	private bool chekDisplay(ItemSlotController itemSlotCtrl) {
		// An item equipped by a unit that MainDataManager still knows is hidden under every
		// filter. Otherwise type 0 shows everything and other types show only items with a
		// matching TYPE.
		UserItem item = itemSlotCtrl.getUserItem();
		if(item.OWNER_UNIT_SEQ > 0){
			//장착중인 아이템이면
			UnitInfo unitInfo = MainDataManager.instance.getUserInfo(item.OWNER_UNIT_SEQ);
			if(unitInfo != null){
				itemSlotCtrl.gameObject.SetActive(false);
				return false;
			}
		} 

		if(this.showItemType == 0) {
			itemSlotCtrl.gameObject.SetActive(true);
			return true;				
		} else if(this.showItemType == item.TYPE) {
			itemSlotCtrl.gameObject.SetActive(true);
			return true;				
		} else {
			itemSlotCtrl.gameObject.SetActive(false);
			return false;				
		}
	}

	/// <summary>
	/// Applies the current filter to every existing slot, then repacks the grid and resets
	/// clipping.
	/// </summary>
	private void setShowItemType() {
		foreach(ItemSlotController itemSlotCtrl in this.itemSlotList) {
			bool isDisplay = this.chekDisplay(itemSlotCtrl);
		}
		this.repositionSlot();
		this.setClipping();
	}

	public void repositionSlot(){
		this.slotGrid.GetComponent<UIGrid>().Reposition();	
	}

	/// <summary>
	/// Repacks the grid now, then after a 0.5 second delay moves the grid's parent panel back to y
	/// 0 and sets its clip range to a 1280 by 370 window centred at y -45.
	/// </summary>
	private void setClipping() {
		int idx = 0;
		foreach(ItemSlotController itemSlotCtrl in this.itemSlotList) {
			if(itemSlotCtrl.gameObject.activeSelf){
				idx++;
			}
		}
		
		float panelY = this.slotGrid.transform.parent.transform.localPosition.y;
		
		this.slotGrid.GetComponent<UIGrid>().Reposition();	
		panelY = 0;
		
		GameExtensions.InvokeDelayed(this, 
		            delegate{
			UIPanel panel = this.slotGrid.transform.parent.gameObject.GetComponent<UIPanel>();
			this.slotGrid.transform.parent.transform.localPosition = new Vector3(this.slotGrid.transform.parent.transform.localPosition.x ,panelY ,this.slotGrid.transform.parent.transform.localPosition.z);
			panel.clipRange = new Vector4(panel.clipRange.x, (-45-panelY) ,1280, 370);					
		}, 0.5f);

	}

	/// <summary>
	/// 정렬에 대한 처리
	/// </summary>
	/// <param name="mSelectedItem">Index.</param>
	public void OnOrderChange(string mSelectedItem) {
		// Unknown text falls back to order 0, the same as the first option.
		int orderIdx = (mSelectedItem.Equals(MultiLang.getInstance().get("등급높은순")) ? 0 :
							mSelectedItem.Equals(MultiLang.getInstance().get("등급 낮은 순")) ? 1 :
							mSelectedItem.Equals(MultiLang.getInstance().get("레벨 높은 순")) ? 2 :
							mSelectedItem.Equals(MultiLang.getInstance().get("레벨 낮은 순")) ? 3 : 0);
		if(this.firstSelectLoad){
			this.setChangeName(orderIdx);
		}
		this.firstSelectLoad = true;
	}

	/// <summary>
	/// Does nothing until a list has been drawn; otherwise each slot updates its name for the
	/// order, then the grid is repacked and clipped.
	/// </summary>
	private void setChangeName(int orderIdx){
		if(this.itemSlotList == null){
			return;
		}
		
		foreach(ItemSlotController itemSlotCtrl in this.itemSlotList) {
			itemSlotCtrl.setName(orderIdx, false);
		}
		
		this.repositionSlot();
		setClipping();
	}

	/// <summary>
	/// Clears the flag on every slot, then sets it on two visible slots: the last one in list order
	/// sitting at x 0 and the one furthest right, which can be the same slot.
	/// </summary>
	private void setAlways(){
		if(this.itemSlotList == null){
			return;
		}

		if(itemSlotList.Count == 0){
			return;
		}

		ItemSlotController minX = null;
		ItemSlotController maxX = null;

		foreach(ItemSlotController itemSlotCtrl in this.itemSlotList){
			itemSlotCtrl.setAlways(false);
			if(itemSlotCtrl.gameObject.activeSelf){
				Transform tr = itemSlotCtrl.gameObject.transform;
				
				if(tr.localPosition.x == 0){
					minX = itemSlotCtrl;
				}
				
				if(maxX == null){
					maxX = itemSlotCtrl;
				}
				if(maxX.gameObject.transform.localPosition.x < tr.localPosition.x){
					maxX = itemSlotCtrl;
				}
			}
		}

		if(minX != null){
			minX.setAlways(true);
		}
		if(maxX != null){
			maxX.setAlways(true);
		}
	}
	
	/// <summary>
	/// 아이템 강화.(index , 강화하기 버튼 클릭)
	/// </summary>
	public void upgradeItem(UserItem userItem) {
		// Stores the item before opening the upgrade layer, which reads the selection from
		// MainDataManager.
		MainDataManager.instance.setSelectedBagItemInfo(userItem);
		menuController.setInventoryUpgradeLayer();
	}

	/// <summary>
	/// 강화버튼 추가
	/// </summary>
	public void checkSelectedItem(){
		// Needs a checked slot; without one the player is told to choose an item and the upgrade
		// layer stays closed.
		UserItem userItem  = this.getSelectedItem();
		if(userItem == null){
			GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MultiLang.getInstance().get("아이템을 선택하세요."));
			return;
		} else {
			MainDataManager.instance.setSelectedBagItemInfo(userItem);					
			menuController.setInventoryUpgradeLayer();
		}
	}
	
	/// <summary>
	/// 판매하기 버튼 index
	/// </summary>
	public void sellItem(UserItem userItem) {
		// Kept in a field because the sell callback receives only the result, and _sellItem needs
		// this item's name for the confirmation text.
		this.sellingItem = userItem;
		MainDataManager.instance.confirmSellUserItem(userItem.USER_ITEM_SEQ, _sellItem);
	}

	public void sellItem() {
		GameObject.Find("00_Common").GetComponent<MainViewController>().alert("쓰지 말아야 할 기능임 나오면 노티주세요");
	}

	public void _sellItem(SellUserItemResult br){
		UserItem userItem = this.sellingItem;

		// Uses the result's GOLD value as the sale price in the confirmation, with doSellItem as
		// the confirm action.
		GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(MultiLang.getInstance().get("<_ACC_NAME_>\n[FFFF00]_GOLD_ 골드[-]에 판매하시겠습니까?")
		                                                                        .Replace("_ACC_NAME_", userItem.NAME)
		                                                                        .Replace("_GOLD_", br.GOLD.ToString())
		                                                                        , doSellItem);
	}

	public void doSellItem(){
	}

	/// <summary>
	/// 유닛정보 팝업을 닫는다
	/// </summary>
	public void selledHero() {
		// Closes the unit info popup through the MainViewController on "00_Common".
		GameObject.Find("00_Common").GetComponent<MainViewController>().closeUnitInfoPopup();
	}
}
