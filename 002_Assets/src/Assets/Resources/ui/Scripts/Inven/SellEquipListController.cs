/*
 * Fills a grid with the equipment list from the battle manager, lets the player pick entries to
 * sell, totals their sell price and sends the sale after a confirm dialog. The list is rebuilt
 * every time the object is enabled. It is also rebuilt on item or accessory change signals, but
 * only while the object is active. Each rebuild starts a fresh SelectedList, so picks do not
 * survive a redraw. At sale time, SelectedList is split into item and accessory sequence lists
 * that go to a single battle manager call.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCore;
public partial class SellEquipListController : MonoBehaviour {
	public UIGrid EquipGrid;
	public GameObject EquipPrefab;

	public UIGrid SelectedEquipGrid;
	public GameObject SelEquipPrefab;

	public InvenEquipInfoController invenEquipInfo;
	
	public GameObject EmptyLayer;
	public UILabel SellCostLabel;

	/// <summary>
	/// Holds the entries the player has picked. It is replaced with an empty list on every redraw
	/// and is read by getSellCost and sellEquipAll.
	/// </summary>
	List<UserEquip> SelectedList;
	Dictionary<string,bool> selDic;

	int sell_cost;
	// Use this for initialization
	void Start () {
		// Both signals go to drawItemList2, which skips the rebuild while the object is inactive.
		// OnEnable then redraws when the popup is next opened.
		MainDataManager.instance.addListener(MainDataManager.SIGNAL.USER_ACC_CHANGED, gameObject, drawItemList2);
		MainDataManager.instance.addListener(MainDataManager.SIGNAL.USER_ITEM_CHANGED, gameObject, drawItemList2);
	}

	//1번이라도 켜지면 항시 업데이트
	void OnEnable(){
		drawItemList();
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
		SelectedList = new List<UserEquip>();

		// Old children are destroyed before new prefabs are added, so the grid never shows two
		// copies of the list.
		Util.GameExtensions.DestroyChildren(EquipGrid);

		List<UserEquip> invenList = MainDataManager.GetBattleManager().gjr();

		foreach(UserEquip userEquip in invenList){
			GameObject em = (GameObject)Instantiate(EquipPrefab);
			em.transform.parent = EquipGrid.transform;
			em.transform.localPosition = new Vector3(0, 0, -10);
			em.transform.localScale = new Vector3(1f, 1f, 1f);
			em.GetComponent<UserEquipMiniInfoController>().setUserEquip(userEquip);
			em.GetComponent<UserEquipMiniInfoController>().setName(1);
			em.GetComponent<UICheckbox>().isChecked = false;
		}

		EquipGrid.Reposition();

		Util.GameExtensions.ResetDraggablePanel(EquipGrid);
		
		selectUserEquip(null);
	}

	void closePopup(){
		gameObject.SetActive(false);
	}

	void getSellCost(){
		sell_cost=0;
		foreach(UserEquip equip in SelectedList){
			sell_cost+=equip.SELL_COST;
		}
		// Zero shows as a plain 0. Any other total gets thousands grouping and a plus sign, so
		// 12500 becomes +12,500.
		SellCostLabel.text=((sell_cost==0)?"0":"+"+string.Format("{0:#,0}", sell_cost))+"";
	}

	void cbUpgradeCost(UserItem ui){
	}


	
	public void sellEquipAll(){
		if(SelectedList.Count==0){
			MainViewController.ToastAlert(Localizer.Translate("판매할 장비를 선택하세요."));
			return;
		}
		List<long> item_list = new List<long>();
		List<long> acc_list = new List<long>();		
		bool have_equiped = false;
		foreach(UserEquip ue in SelectedList){
			// An entry with no user_item is treated as an accessory. The owner sequence of either
			// kind decides whether the message with the equipped-gear warning is used.
			long owner_unit_seq = 0;
			//userItem
			if(ue.user_item!=null){
				item_list.Add(ue.user_item.USER_ITEM_SEQ);
				owner_unit_seq = ue.user_item.OWNER_UNIT_SEQ;
			}else{
				acc_list.Add(ue.user_acc.USER_ACCESSORY_SEQ);
				owner_unit_seq = ue.user_acc.OWNER_UNIT_SEQ;
			}
			if(owner_unit_seq>0){
				UnitInfo unit = MainDataManager.instance.getUnitInfoFromUnitSeq(owner_unit_seq);
				if(unit!=null && unit.UNIT_SEQ > 0){
					have_equiped = true;
				}
			}
		}
		// The price in the confirm text is sell_cost from the last getSellCost run, not a fresh
		// sum.
		string msg = Localizer.Translate("선택한 장비를 [FFFF00]_COST_[-]골드에 판매하시겠습니까?").Replace("_COST_",string.Format("{0:#,0}", sell_cost));
		if(have_equiped == true){
			msg = Localizer.Translate("선택한 장비를 [FFFF00]_COST_[-]골드에 판매하시겠습니까?\n\n[FF0000][착용중인 장비가 포함 되어있습니다.][-]").Replace("_COST_",string.Format("{0:#,0}", sell_cost));
		}

		UnityEngine.GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(msg,
		                                                                                 delegate() {
			
			MainDataManager.GetBattleManager().H(item_list, acc_list, delegate (A.VLB ret) {
				// The label resets to 0, and the toast shows the gold amount the callback reports
				// in INT_VALUE.
				SellCostLabel.text = "0";
				MainViewController.ToastAlert(Localizer.Translate("_COST_골드를 획득했습니다.").Replace("_COST_",string.Format("{0:#,0}", ret.INT_VALUE)));
			});
		});
	}




}
