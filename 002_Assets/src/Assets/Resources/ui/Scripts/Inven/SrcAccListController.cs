/*
 * Lists accessories usable as upgrade material for the accessory currently selected in
 * MainDataManager. _drawItemList looks up that accessory, asks the battle manager for candidates
 * by its GRADE, clears both grids and adds one prefab per candidate. getUpgradeCost previews the
 * accessory unchanged when nothing is picked. Otherwise it requests an upgraded preview, which
 * cbUpgradeCost stores and forwards to the left info panel. updateItem depends on that stored
 * preview for its gold check.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCore;
public class SrcAccListController : MonoBehaviour {
	public UIGrid EquipGrid;
	public GameObject EquipPrefab;
	
	public UIGrid SelectedEquipGrid;
	public GameObject SelEquipPrefab;
	
	public InvenEquipInfoController invenEquipInfo;
	
	/// <summary>
	/// Sequences of the picked materials. Each redraw resets it to an empty list.
	/// </summary>
	List<long> SelectedList;
	long sel_acc_seq;
	Dictionary<long,bool> selDic;
	A.UserAccessory upgraded_user_acc;
	// Use this for initialization
	void Start () {
		MainDataManager.instance.addListener(MainDataManager.SIGNAL.USER_ACC_CHANGED, gameObject, drawItemList2);
	}
	
	
	//잡으면 캔슬 시키기. 뒤로가기에서
	void OnDisable(){
		// A direct SetActive(false) has already cleared activeSelf, so this returns in that case.
		// The code continues only when a parent is hidden, and then it closes this popup and the
		// accessory source layer beneath it.
		if(gameObject.activeSelf == false) return;
		
		closePopup();
		
		//밑에 있는 넘 까지 껴줌.
		invenEquipInfo.closeAccSrcLayer();
	}
	
	void drawItemList(){
		_drawItemList();
	}
	
	void drawItemList2(){
		_drawItemList();
	}

	
	void _drawItemList(){
		sel_acc_seq = MainDataManager.instance.GetSelectedUserAccessorySeq();
		A.UserAccessory sel_acc = MainDataManager.instance.getUserAccessoryBySeq(sel_acc_seq);

		SelectedList = new List<long>();
		
		List<A.UserAccessory> list = MainDataManager.GetBattleManager().gky(sel_acc.GRADE);
		
		clearUnits(EquipGrid);
		clearUnits(SelectedEquipGrid);
		
		foreach(A.UserAccessory ua in list){
			GameObject em = (GameObject)Instantiate(EquipPrefab);
			em.transform.parent = EquipGrid.transform;
			em.transform.localScale = new Vector3(1f, 1f, 1f);
			em.transform.localPosition = new Vector3(0, 0, -10);
			
			em.SendMessage("setUserAccessory", ua);
		}
		
		// The scroll panel is reset before the grid is repositioned, so a new list starts at its
		// top.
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
		long user_acc_seq = MainDataManager.instance.GetSelectedUserAccessorySeq();
		if(SelectedList.Count == 0){
			A.UserAccessory ua = MainDataManager.instance.getUserAccessoryBySeq(user_acc_seq);
			cbUpgradeCost(ua);
		}else{
			MainDataManager.GetBattleManager().B(user_acc_seq, SelectedList, new System.Action<A.UserAccessory>(cbUpgradeCost));
		}
	}

	void cbUpgradeCost(A.UserAccessory ua){
		upgraded_user_acc = ua;
		GameObject.Find("06_01_Inventory/Left/Info_Equipment").SendMessage("setUpgradeUserAcc",ua);
	}
	
	void updateItem(){
		if(SelectedList.Count == 0){
			MainViewController.ToastAlert(Localizer.Translate("성장 재료 아이템을 선택해주세요."));
			return;
		}
		// upgraded_user_acc is set only by cbUpgradeCost, so getUpgradeCost must have run before
		// this gold check.
		if(upgraded_user_acc.UPGRADE_COST > MainDataManager.instance.getUserInfo().GOLD){
			MainViewController.ToastAlert(Localizer.Translate("골드가 부족합니다."));
			return;
		}
		long user_acc_seq = MainDataManager.instance.GetSelectedUserAccessorySeq();
		MainDataManager.GetBattleManager().C(user_acc_seq, SelectedList);
	}
}
