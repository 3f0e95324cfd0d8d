/*
 * Fills the equipment-change panel for one unit slot. setUserItemList and setUserAccList clear
 * ItemGrid and show the equipped or not-equipped layer. They then spawn one ItemPrefab per
 * candidate, link the entries as radio buttons, and check and notify the entry whose name sorts
 * first. If nothing is spawned, they fill RecipeItemGrid instead, through setRecipeItemList or
 * setAccRecipes. Start registers reloadInfo for a battle-manager event, but its body is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using Util;

public class UserItemListController : MonoBehaviour {
	public UIGrid ItemGrid;
	public GameObject ItemPrefab;
	
	public GameObject EquipedItemLayer;
	public GameObject NotEquipedItemLayer;
	public GameObject NoListLayer;
	public GameObject ListLayer;

	public UIGrid RecipeItemGrid;
	public GameObject RecipeItemPrefab;

	public GameObject ParentObject;
	
	void Start () {
		MainDataManager.GetBattleManager().B(A.TBB.HZ.H, gameObject, reloadInfo);
	}

	void reloadInfo(){

	}

	public void setUserItemList(UnitInfo unit, int slot_idx){
		// Clearing first stops entries from a previous unit or slot from staying in the grid.
		GameExtensions.DestroyChildren(ItemGrid);
		UserItem eqItem = unit.GetUserItem(slot_idx);
		List<UserItem> items = MainDataManager.GetBattleManager().B(unit, slot_idx);

		if(eqItem != null){
			EquipedItemLayer.SetActive(true);
			NotEquipedItemLayer.SetActive(false);
			EquipedItemLayer.GetComponent<EquipedItemInfoController>().setUserItem(eqItem);
		}
		else {
			EquipedItemLayer.SetActive(false);
			NotEquipedItemLayer.SetActive(true);
		}
		NoListLayer.SetActive(items.Count == 0);
		ListLayer.SetActive(items.Count > 0);

		if(items.Count > 0){
			GameObject focusGo = null;

			foreach(UserItem itemInfo in items){
				GameObject go = (GameObject)Instantiate(ItemPrefab);
				go.transform.parent = ItemGrid.transform;
				go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				go.transform.localPosition = new Vector3(0f, 0f, 0f);
				go.GetComponent<UserEquipMiniInfoController>().setUserItem(itemInfo, false);
				go.GetComponent<UserEquipMiniInfoController>().setAddable(true);
				// Sharing ItemGrid as radioButtonRoot groups the checkboxes, so checking focusGo
				// below unchecks the others.
				go.GetComponent<UICheckbox>().radioButtonRoot = ItemGrid.transform;

				// focus 선택할 녀석
				if(focusGo == null){
					focusGo = go;
				} else if(focusGo.name.CompareTo(go.name) > 0 ) {
					focusGo = go;
				}
			}

			GameExtensions.RepositionGrid(ItemGrid);
			ItemGrid.Reposition();

			if(focusGo != null){
				focusGo.GetComponent<UICheckbox>().isChecked = true;
				// Lets a receiver of selectedTargetEquip react as if the entry had been picked. By
				// default SendMessage logs an error if no component handles it.
				focusGo.SendMessage("selectedTargetEquip");
			}
		}
		else{
			// With an empty candidate list, the recipe grid is filled instead.
			setRecipeItemList(unit, slot_idx);
		}
	}

	public void setUserAccList(UnitInfo unit){
		GameExtensions.DestroyChildren(ItemGrid);
		A.UserAccessory eqAccessory = unit.ITEM_5;
		List<A.UserAccessory> accessorys = MainDataManager.GetBattleManager().gky(unit.RANK);
		
		if(eqAccessory != null){
			EquipedItemLayer.SetActive(true);
			NotEquipedItemLayer.SetActive(false);
			EquipedItemLayer.GetComponent<EquipedItemInfoController>().setUserAccessory(eqAccessory);
		}
		else {
			EquipedItemLayer.SetActive(false);
			NotEquipedItemLayer.SetActive(true);
		}
		NoListLayer.SetActive(accessorys.Count == 0);
		ListLayer.SetActive(accessorys.Count > 0);
		
		int count = 0;
		if(accessorys.Count > 0){
			GameObject focusGo = null;

			foreach(A.UserAccessory accessoryInfo in accessorys){
				// Accessories owned by this unit are skipped, and count tracks only spawned
				// entries. For example, a list holding only the unit's own accessory gives count
				// 0.
				if(accessoryInfo.OWNER_UNIT_SEQ != unit.UNIT_SEQ){
					GameObject go = (GameObject)Instantiate(ItemPrefab);
					go.transform.parent = ItemGrid.transform;
					go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
					go.transform.localPosition = new Vector3(0f, 0f, 0f);
					go.GetComponent<UserEquipMiniInfoController>().setUserAccessory(accessoryInfo, false);
					go.GetComponent<UserEquipMiniInfoController>().setAddable(true);
					go.GetComponent<UICheckbox>().radioButtonRoot = ItemGrid.transform;

					// focus 선택할 녀석
					if(focusGo == null){
						focusGo = go;
					} else if(focusGo.name.CompareTo(go.name) > 0 ) {
						focusGo = go;
					}
					++count;
				}
			}

			// 다른 유닛 장착품도 없는 경우
			if(count == 0){
				// This overrides the visibility set earlier from accessorys.Count, because the
				// list was non-empty but nothing was spawned.
				NoListLayer.SetActive(true);
				ListLayer.SetActive(false);
				setAccRecipes(unit);
			}
			else{
				GameExtensions.RepositionGrid(ItemGrid);
				ItemGrid.Reposition();
				
				if(focusGo != null){
					focusGo.GetComponent<UICheckbox>().isChecked = true;
					focusGo.SendMessage("selectedTargetEquip");
				}
			}
		}
		else{
			setAccRecipes(unit);
		}
	}

	public void setRecipeItemList(UnitInfo unit, int slot_idx){
		GameExtensions.DestroyChildren(RecipeItemGrid);
		List<Item> items = MainDataManager.GetStageManager().B(unit, slot_idx);
		foreach(Item itemInfo in items){
			GameObject go = (GameObject)Instantiate(RecipeItemPrefab);
			go.transform.parent = RecipeItemGrid.transform;
			go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			go.transform.localPosition = new Vector3(0f, 0f, -10f);
			go.name = "ITEM_"+itemInfo.ITEM_IDX;			
			
			go.GetComponent<EquipRecipeMiniInfoController>().setItem(itemInfo);
			go.GetComponent<EquipRecipeMiniInfoController>().setParentObject(gameObject);
		}
		RecipeItemGrid.Reposition();
		GameExtensions.RepositionGrid(RecipeItemGrid);
	}

	void setAccRecipes(UnitInfo unit){
		GameExtensions.DestroyChildren(RecipeItemGrid);
		List<A.BMB> accs = MainDataManager.GetStageManager().getCraftListByUserAccessory(unit);
		foreach(A.BMB acc in accs){
			GameObject go = (GameObject)Instantiate(RecipeItemPrefab);
			go.transform.parent = RecipeItemGrid.transform;
			go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			go.transform.localPosition = new Vector3(0f, 0f, -10f);
			go.name = "ACC_"+acc.ACCESSORY_IDX;			

			// Accessory recipe entries are set up by message, not through
			// EquipRecipeMiniInfoController.setItem as in setRecipeItemList.
			go.SendMessage("setAccessory", acc);
		}
		RecipeItemGrid.Reposition();
		GameExtensions.RepositionGrid(RecipeItemGrid);
	}
}
