/*
 * Lists items usable as upgrade material for the item currently selected in MainDataManager and
 * turns the picks into an upgrade preview and request. Redraws come from the USER_ITEM_CHANGED
 * signal only while the object is active. Each redraw resets SelectedList and clears both grids.
 * getUpgradeCost previews the item unchanged when nothing is picked, or otherwise asks the battle
 * manager for the upgraded result. cbUpgradeCost keeps that preview and sends it to the left info
 * panel.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCore;
public class SrcEquipListController : MonoBehaviour {
	public UIGrid EquipGrid;
	public GameObject EquipPrefab;

	public UIGrid SelectedEquipGrid;
	public GameObject SelEquipPrefab;

	public InvenEquipInfoController invenEquipInfo;

	List<long> SelectedList;
	long sel_item_seq;
	Dictionary<long,bool> selDic;
	UserItem upgraded_user_item;
	// Use this for initialization
	void Start () {
		MainDataManager.instance.addListener(MainDataManager.SIGNAL.USER_ITEM_CHANGED, gameObject, drawItemList2);
	}

	//잡으면 캔슬 시키기. 뒤로가기에서
	void OnDisable(){
		// Only a deactivation that comes from a parent passes this check, because a direct
		// SetActive(false) has already cleared activeSelf. In that case the popup closes itself
		// and the item source layer beneath it.
		if(gameObject.activeSelf == false) return;

		closePopup();

		//밑에 있는 넘 까지 껴줌.
		invenEquipInfo.closeItemSrcLayer();
	}

	void drawItemList(){
		_drawItemList();
	}
	
	void drawItemList2(){
		if(gameObject.activeSelf==true){
			_drawItemList();
		}
	}
	
	void _drawItemList(){
		sel_item_seq = MainDataManager.instance.GetSelectedUserItemSeq();
		UserItem sel_equip = MainDataManager.instance.getUserItem(sel_item_seq);

		SelectedList = new List<long>();

		// Candidates are chosen by the battle manager from the selected item. The second argument
		// to setUserItem below is passed for every candidate row.
		List<UserItem> list = MainDataManager.GetBattleManager().B(sel_equip);

		clearUnits(EquipGrid);
		clearUnits(SelectedEquipGrid);

		foreach(UserItem ui in list){
			GameObject em = (GameObject)Instantiate(EquipPrefab);
			em.transform.parent = EquipGrid.transform;
			em.transform.localScale = new Vector3(1f, 1f, 1f);
			em.transform.localPosition = new Vector3(0, 0, -10);

			em.GetComponent<UserEquipMiniInfoController>().setUserItem(ui, true);
		}

		EquipGrid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
		EquipGrid.Reposition();
	}

	void clearUnits(UIGrid grid){
		Util.GameExtensions.DestroyChildren(grid);
	}
	
	void closePopup(){
		gameObject.SetActive(false);
	}

	void getUpgradeCost(){
		long user_item_seq = MainDataManager.instance.GetSelectedUserItemSeq();
		if(SelectedList.Count == 0){
			UserItem ui = MainDataManager.instance.getUserItem(user_item_seq);
			cbUpgradeCost(ui);
		}else{
			MainDataManager.GetBattleManager().B(user_item_seq, SelectedList, new System.Action<UserItem>(cbUpgradeCost));
		}
	}

	void cbUpgradeCost(UserItem ui){
		upgraded_user_item = ui;
		GameObject.Find("06_01_Inventory/Left/Info_Equipment").SendMessage("setUpgradeUserItem",ui);
	}

	void updateItem(){
		if(SelectedList.Count == 0){
			MainViewController.ToastAlert(Localizer.Translate("성장 재료 아이템을 선택해주세요."));
			return;
		}
		// upgraded_user_item is assigned only in cbUpgradeCost, so the preview must exist before
		// this comparison with the user's gold.
		if(upgraded_user_item.UPGRADE_COST > MainDataManager.instance.getUserInfo().GOLD){
			MainViewController.ToastAlert(Localizer.Translate("골드가 부족합니다."));
			return;
		}
		long user_item_seq = MainDataManager.instance.GetSelectedUserItemSeq();
		MainDataManager.GetBattleManager().B(user_item_seq, SelectedList);
	}
}
