/*
 * Drives the equipment detail panel for one unit. It shows either the item in a chosen slot
 * (setUserItem) or the accessory in slot 5 (setUserAccessory). Each setter records the unit and
 * slot, nulls the other kind's current equipment, and fills the icon, option rows, owned-candidate
 * grid and recipe grid. The fields unit, slot_idx, user_item and user_acc feed every later action,
 * so a setter must run before equipping, upgrading, levelling or recipe handling. MainDataManager
 * requests return through cbEquipItem or cbEquipAcc, which redraw this panel and refresh other
 * screens.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCore;
using LitJson2;
using EquipBox = A.UserAccessory;
using RecipeData = A.RecipeInfo;

public class UnitEquipInfoController : MonoBehaviour
{
	public GameObject EmptyEquipLayer;
	public GameObject EquipLayer;

	public UISprite EquipIconSprite;
	public UILabel EquipNameLabel;
	public UISlider RankSlider;
	public UILabel EquipLevelLabel;
	public UILabel EquipExpPercLabel;
	public UISlider EquipExpSlider;
	public Table JobTypeTable;
	public UISprite JobTypeIconSprite;
	public UILabel JobTypeLabel;
	public UILabel AccTypeLabel;

	public UISprite OwnHeroSprite;

	public UIGrid ItemOptionGrid;
	public GameObject ItemOptionPrefab;
	public GameObject AccOptionPrefab;

	public UIGrid OwnItemGrid;
	public GameObject OwnItemPrefab;
	public GameObject OwnItemEmptyLayer;

	public UIGrid RecipeItemGrid;
	public GameObject RecipeItemPrefab;

	public GameObject TargetEquipLayer;
	public GameObject BuildUpBtnLayer;
	public UISprite BuildUpStatusIcon;

	public GameObject LevelUpLayer;

	private UserItem user_item;
	private UnitInfo unit;
	private int slot_idx;
	/// <summary>
	/// Row counter for the option grid; it sets each row's vertical offset and name. clearGrid
	/// resets it to 0 whichever grid it clears.
	/// </summary>
	private int idx;

	/// <summary>
	/// The candidate picked for equipping. setTargetUserItem and setTargetUserAcc each null the
	/// other target, so equipItem sends at most one request.
	/// </summary>
	private UserItem target_user_item;
	private EquipBox user_acc;
	private EquipBox target_user_acc;
	/// <summary>
	/// Chooses which recipe list startRecipe builds; setUserItem sets it true and setUserAccessory
	/// sets it false.
	/// </summary>
	private bool is_item_recipe = true;

	void Start ()
	{
		// Rebuilds the owned lists whenever the manager reports user item or equipment changes,
		// even while the panel is hidden.
		MainDataManager.instance.AddEventListener<MainEvent>(MainEvent.UPDATE_USER_ITEM, gameObject, delegate
		{
			setOwnItems();
		});

		MainDataManager.instance.AddEventListener<MainEvent>(MainEvent.UPDATE_USER_EQUIP, gameObject, delegate
		{
			setOwnAccs();
		});

		MainDataManager.instance.AddEventListener<MainEvent>(MainEvent.UPDATE_RECIPE, gameObject, delegate
		{
			// Finishing a recipe may send an equip request for this unit, so it only happens while
			// the panel is visible in the hierarchy.
			if(gameObject.activeInHierarchy)
				endRecipe();
		});
	}

	void OnEnable()
	{
		// Refreshes the build-up icon on re-show, since unit or equipment ranks may have changed
		// while hidden; both calls return early when their equipment is null.
		setIconStatus();
		setAccIconStatus();
	}

	private void reloadUserItem()
	{
		setUserItem(unit, slot_idx);
	}

	public void setUserItem(UnitInfo unit, int slot_idx)
	{
		// Shows the panel and hides any pending target. Nulling user_acc keeps only one kind of
		// current equipment set, which showUpgradeInfo, showLevelUpLayer and clearEquip rely on.
		gameObject.SetActive(true);
		TargetEquipLayer.SetActive(false);
		is_item_recipe = true;
		this.slot_idx = slot_idx;
		this.unit = unit;
		// A null result means the slot is empty; only the empty layer is shown and no option rows
		// are drawn.
		user_item = unit.GetUserItem (slot_idx);
		user_acc = null;

		EmptyEquipLayer.SetActive(false);
		EquipLayer.SetActive(false);

		if(user_item == null)
		{
			EmptyEquipLayer.SetActive(true);
		}else
		{
			EquipLayer.SetActive(true);
			setEquipItemInfo();
		}

		setOwnItems();

		// recipe
		if(RecipeItemGrid.gameObject.activeInHierarchy)
		{
			setRecipes();
		}else
		{
			clearGrid (RecipeItemGrid);
		}
	}

	public void startRecipe()
	{
		if(is_item_recipe)
		{
			setRecipes();	
		}else
		{
			setAccRecipes();
		}
	}

	private void setEquipItemInfo()
	{
		EquipIconSprite.spriteName = user_item.SPRITE_NAME;
		EquipNameLabel.text = user_item.NAME;
		// Rank is scaled against 7, so rank 7 fills the slider and rank 3 gives about 0.43.
		RankSlider.sliderValue = user_item.RANK/ 7.0f;
		EquipLevelLabel.text = user_item.LEVEL+"";
		EquipExpPercLabel.text = user_item.ITEM_EXP_PERC + "%";
		EquipExpSlider.sliderValue = user_item.ITEM_EXP_PERC / 100.0f;

		JobTypeTable.gameObject.SetActive (true);
		JobTypeTable.repositionNow = true;
		AccTypeLabel.gameObject.SetActive (false);

		CommonUtil.SetJobName (JobTypeIconSprite, user_item.JOB_TYPE);
		JobTypeLabel.text = CommonUtil.GetJobName (user_item.JOB_TYPE, user_item.SLOT);
		OwnHeroSprite.spriteName = unit.SPRITE_NAME;
		// The build-up button appears only when the manager lists at least one upgrade for this
		// item index.
		BuildUpBtnLayer.SetActive (MainDataManager.instance.GetItemsUpgradeList ("ITEM", user_item.ITEM_IDX).Count > 0);
		setIconStatus();

		// Option rows are drawn last, after the job row and icon state.
		setItemOptions();
	}

	private void setIconStatus()
	{
		if(user_item == null || unit == null) return;
		// The icon turns yellow and animates while the equipment rank is below the unit rank, for
		// example item rank 2 on a rank 4 unit. At equal or higher rank it is dimmed and the
		// animation stops.
		if(user_item.RANK < unit.RANK)
		{
			BuildUpStatusIcon.spriteName = "Button_Up_Yellow";
			BuildUpStatusIcon.GetComponent<Animation>().Play();
		}else
		{
			BuildUpStatusIcon.spriteName = "Button_Up_Dimmed";
			BuildUpStatusIcon.GetComponent<Animation>().Stop();
		}
	}

	private void setItemOptions()
	{
		// Clearing first resets idx, so the first stat row sits at offset 0.
		clearGrid(ItemOptionGrid);

		// Only positive stats produce a row, so the row count varies. With strength 5, stamina 0
		// and intelligence 3, rows 0 and 1 are created.
		drawStat1(user_item.STRENGTH, Localizer.Translate("힘"));
		drawStat1(user_item.STAMINA, Localizer.Translate("체력"));
		drawStat1(user_item.INTELLIGENCE, Localizer.Translate("지능"));
		drawStat1(user_item.AGILITY, Localizer.Translate("민첩"));

		// Each call passes two selectors on user_item: the numeric stat and its display name.
		drawStat2(item => item.S_HP, item => item.NM_HP);
		drawStat2(item => item.S_PATT, item => item.NM_PATT);
		drawStat2(item => item.S_MATT, item => item.NM_MATT);
		drawStat2(item => item.S_PDEF, item => item.NM_PDEF);
		drawStat2(item => item.S_MDEF, item => item.NM_MDEF);
		drawStat2(item => item.S_HEAL_POWER, item => item.NM_HEAL_POWER);
		drawStat2(item => item.S_CRI_POWER, item => item.NM_CRI_POWER);
		drawStat2(item => item.S_ATT_SPEED, item => item.NM_ATT_SPEED);
		drawStat2(item => item.S_HITRATE_POWER, item => item.NM_HITRATE_POWER);
		drawStat2(item => item.S_DODGE_POWER, item => item.NM_DODGE_POWER);
		drawStat2(item => item.S_P_PENETRATION, item => item.NM_P_PENETRATION);
		drawStat2(item => item.S_M_PENETRATION, item => item.NM_M_PENETRATION);
		drawStat2(item => item.S_DAMAGE_REDUCE_POWER, item => item.NM_DAMAGE_REDUCE_POWER);
		drawStat2(item => item.S_SKILL_ATTACK_SPEED, item => item.NM_SKILL_ATTACK_SPEED);
		drawStat2(item => item.S_REGISTCC, item => item.NM_REGISTCC);
		drawStat2(item => item.S_REGISTDISEASE, item => item.NM_REGISTDISEASE);

		resetPositoin(ItemOptionGrid);
	}

	public void drawStat1(int stat, string label)
	{
		if(stat > 0)
		{
			GameObject grid_item = (GameObject)Instantiate(ItemOptionPrefab);
			grid_item.transform.FindChild("Label").GetComponent<UILabel>().text = label;
			grid_item.transform.FindChild("Label_Stat").GetComponent<UILabel>().text = stat+"";
			
			grid_item.transform.parent = ItemOptionGrid.transform;
			grid_item.transform.localScale = new Vector3(1, 1, 1);
			// Rows stack downward one cell apart; idx 2 with cellHeight 30 gives y = -60. The z of
			// -10 is set the same way for every grid entry in this class.
			grid_item.transform.localPosition = new Vector3 (0, idx * ItemOptionGrid.cellHeight * -1, -10);
			grid_item.name = "STAT1_OPTION_"+(idx < 0? "0"+idx : ""+idx);
			idx++;
		}
	}

	public void drawStat2(System.Func<UserItem, int> t, System.Func<UserItem, string> t2)
	{
		// The value selector is called twice, once for the test and once for the label text.
		if(t(user_item) > 0)
		{
			GameObject grid_item = (GameObject)Instantiate(ItemOptionPrefab);
			grid_item.transform.FindChild("Label").GetComponent<UILabel>().text = t2(user_item);
			grid_item.transform.FindChild("Label_Stat").GetComponent<UILabel>().text = t(user_item)+"";

			grid_item.transform.parent = ItemOptionGrid.transform;
			grid_item.transform.localScale = new Vector3(1, 1, 1);
			grid_item.transform.localPosition = new Vector3 (0, idx * ItemOptionGrid.cellHeight * -1, -10);
			grid_item.name = "STAT2_OPTION_"+(idx < 0? "0"+idx : ""+idx);
			idx++;
		}
	}

	private void clearGrid(UIGrid grid)
	{
		idx = 0;
		// Only idx is reset here; the grids use their own local counters.
		grid.Clear();
	}

	private void resetPositoin(UIGrid grid)
	{
		// The scroll position is reset only when the grid's parent carries a UIDraggablePanel.
		if(grid.transform.parent.GetComponent<UIDraggablePanel>() != null)
			grid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
	}

	private void setOwnItems()
	{
		clearGrid (OwnItemGrid);

		// The manager builds the candidate list from the unit and slot; this method only sorts and
		// lays it out.
		List<UserItem> own_item_list = MainDataManager.instance.GetOtherJobItemList(unit, slot_idx);
		// The sort key is text. Rank 5 level 10 gives "ITEM_5_40" and rank 3 level 10 gives
		// "ITEM_7_40", so the rank 5 item comes first, and at equal rank a higher level comes
		// first.
		own_item_list.Sort((UserItem i1, UserItem i2) => ("ITEM_" + (10 - i1.RANK) + "_" + (50 - i1.LEVEL) ).CompareTo( "ITEM_" + (10 - i2.RANK) + "_" + (50 - i2.LEVEL)) );

		int item_idx = 0;
		foreach(UserItem u_item in own_item_list)
		{
			GameObject item_grid = (GameObject)Instantiate(OwnItemPrefab);
			item_grid.transform.parent = OwnItemGrid.transform;
			item_grid.transform.localScale = new Vector3(1, 1, 1);
			// Places items left to right, wrapping after maxPerLine. With maxPerLine 4, item 5
			// lands at column 1, row 1, which is (cellWidth, -cellHeight).
			item_grid.transform.localPosition = new Vector3 (item_idx % OwnItemGrid.maxPerLine * OwnItemGrid.cellWidth, item_idx/OwnItemGrid.maxPerLine * OwnItemGrid.cellHeight * -1, -10);
			item_grid.name = "ITEM_"+(10-u_item.RANK)+"_"+(50 - u_item.LEVEL);
			item_grid.GetComponent<UserEquipMiniInfoController>().setUserItem(u_item, true);
			item_idx++;
		}

		// The empty layer shows when the manager returns no candidates.
		OwnItemEmptyLayer.SetActive (own_item_list.Count == 0);
		OwnItemGrid.Reposition();
		resetPositoin(OwnItemGrid);
	}

	private void endRecipe()
	{
		// Reads the finished recipe's kind, target sequence and data, then clears them in the
		// manager before acting, so a later UPDATE_RECIPE event does not replay this recipe.
		string recipe = MainDataManager.instance.GetCurrentRecipe ();
		long targetSeq = MainDataManager.instance.GetCurrentRecipeTargetSeq();
		RecipeData recipeData = MainDataManager.instance.GetCurrentRecipeData();
		MainDataManager.instance.SetCurrentRecipeData(null);
		MainDataManager.instance.ClearCurrentRecipeData();

		if(recipe == "ITEM")
		{
			UserItem targetUserEquip = MainDataManager.instance.GetUserItem((long)targetSeq);

			if(recipeData != null)
			{
				// Auto-equip needs three things: the crafted target's index matches the recipe
				// result, the recipe type matches the branch, and the target rank does not exceed
				// the unit rank.
				if(targetUserEquip.ITEM_IDX == recipeData.RESULT_IDX)
				{
					if(recipeData.RECIPE_TYPE == "ITEM")
					{
						if(targetUserEquip.RANK <= unit.RANK)
						{
							MainDataManager.instance.ITEM_EQUIP_C002(targetUserEquip.USER_ITEM_SEQ, unit.UNIT_SEQ, slot_idx, cbEquipItem);
						}
					}
				}
			}
			
			
		}

		if(recipe == "ACCESSORY")
		{
			EquipBox targetUserAcc = MainDataManager.instance.GetUserAccessory((long)targetSeq);
			
			if(recipeData != null && targetUserAcc.ACCESSORY_IDX == recipeData.RESULT_IDX)
			{
				if(recipeData.RECIPE_TYPE == "ACCESSORY")
				{
					if(targetUserAcc.RANK <= unit.RANK)
					{
						// Accessories are always equipped into slot 5, matching setUserAccessory.
						MainDataManager.instance.ACCESSORY_EQUIP_C002(targetUserAcc.USER_ACCESSORY_SEQ, unit.UNIT_SEQ, 5, cbEquipAcc);
					}
				}
			}
			
		}
	}

	private void setRecipes()
	{
		int recipe_idx = 0;
		clearGrid (RecipeItemGrid);

		List<Item> item_list = MainDataManager.instance.GetItemRecipeList(unit, slot_idx);
		foreach(Item i in item_list)
		{
			// The counter increments before naming, so entries are named ITEM_99, ITEM_98 and so
			// on in list order.
			recipe_idx++;
			GameObject recipe_item = (GameObject)Instantiate(RecipeItemPrefab);
			recipe_item.transform.parent = RecipeItemGrid.transform;
			recipe_item.transform.localScale = new Vector3(1, 1, 1);
			recipe_item.transform.localPosition = new Vector3 (0, 0, -10);
			recipe_item.name = "ITEM_"+(100 - recipe_idx);
			recipe_item.GetComponent<EquipRecipeMiniInfoController>().setItem(i);
		}

		RecipeItemGrid.Reposition();
		resetPositoin(RecipeItemGrid);
	}

	private void setTargetUserItem(UserItem target_user_item)
	{
		target_user_acc = null;
		this.target_user_item = target_user_item;
		TargetEquipLayer.SetActive(true);
		// The target layer receives the item by message name, so its component needs a matching
		// setUserItem receiver.
		TargetEquipLayer.SendMessage("setUserItem", target_user_item);
	}

	private void equipItem()
	{
		if(target_user_item != null)
		{
			// Each request's reply goes to the matching callback, which redraws the panel.
			MainDataManager.instance.ITEM_EQUIP_C002(target_user_item.USER_ITEM_SEQ, unit.UNIT_SEQ, slot_idx, cbEquipItem);
		}

		if(target_user_acc != null)
		{
			MainDataManager.instance.ACCESSORY_EQUIP_C002(target_user_acc.USER_ACCESSORY_SEQ, unit.UNIT_SEQ, 5, cbEquipAcc);
		}
	}

	private void cbEquipItem(JsonData ret)
	{
		// Rebuilds the panel from the stored unit and slot, then refreshes the hero popup, unit
		// list and inventory info. Those objects must exist at these hierarchy paths.
		TargetEquipLayer.SetActive(false);
		setUserItem(unit, slot_idx);

		GameObject.Find("Camera/04_Team/99_Popup/Popup_Hero").SendMessage("setUnit", unit);
		GameObject.Find("Camera/04_Team/01_List/00_Unit_All_New").GetComponent<AllUnitListController>().setUnitEquipInfoUpdate();

		GameObject.Find("Camera/06_01_Inventory/Left/Info_Equipment").GetComponent<InvenEquipInfoController>().setEquipItemInfo();
	}

	private void cbEquipAcc(JsonData ret)
	{		
		TargetEquipLayer.SetActive(false);
		setUserAccessory(unit);

		GameObject.Find("Camera/04_Team/99_Popup/Popup_Hero").SendMessage("setUnit", unit);
		GameObject.Find("Camera/04_Team/01_List/00_Unit_All_New").GetComponent<AllUnitListController>().setUnitEquipInfoUpdate();

		GameObject.Find("Camera/06_01_Inventory/Left/Info_Equipment").GetComponent<InvenEquipInfoController>().setEquipAccInfo();
	}

	private void clearEquip()
	{
		if(user_item != null)
		{
			// Both unequip requests reuse the equip callbacks, so the panel redraws the same way
			// after removal.
			MainDataManager.instance.ITEM_EQUIP_C001(user_item.USER_ITEM_SEQ, cbEquipItem);
		}

		if(user_acc != null)
		{
			MainDataManager.instance.ACCESSORY_EQUIP_C001(user_acc.USER_ACCESSORY_SEQ, cbEquipAcc);
		}
	}

	private void reloadUserAcc()
	{
		setUserAccessory(unit);
	}
	
	public void setUserAccessory(UnitInfo unit)
	{
		gameObject.SetActive(true);
		TargetEquipLayer.SetActive(false);
		is_item_recipe = false;
		// The accessory path fixes the slot at 5 and reads the unit's ITEM_5. Nulling user_item
		// keeps only the accessory as current equipment.
		slot_idx = 5;
		this.unit = unit;
		user_acc = unit.ITEM_5;
		user_item = null;
		
		EmptyEquipLayer.SetActive(false);
		EquipLayer.SetActive(false);
		
		if(user_acc == null)
		{
			EmptyEquipLayer.SetActive(true);
		}else
		{
			EquipLayer.SetActive(true);
			setEquipAccInfo();
		}
		
		setOwnAccs();
		
		// recipe
		if(RecipeItemGrid.gameObject.activeInHierarchy)
		{
			setAccRecipes();
		}else
		{
			clearGrid (RecipeItemGrid);
		}
	}
	
	private void setEquipAccInfo()
	{
		EquipIconSprite.spriteName = user_acc.SPRITE_NAME;
		EquipNameLabel.text = user_acc.NAME;
		RankSlider.sliderValue = user_acc.RANK/ 7.0f;
		EquipLevelLabel.text = user_acc.LEVEL+"";
		// Accessories show no experience, so the percentage text is blanked and the slider set to
		// zero.
		EquipExpPercLabel.text = string.Empty;
		EquipExpSlider.sliderValue = 0.0f;
		
		JobTypeTable.gameObject.SetActive (false);
		AccTypeLabel.gameObject.SetActive (true);
		OwnHeroSprite.spriteName = unit.SPRITE_NAME;
		// The build-up button uses the same upgrade lookup as items, keyed by "ACCESSORY" and the
		// accessory index.
		BuildUpBtnLayer.SetActive (MainDataManager.instance.GetItemsUpgradeList ("ACCESSORY", user_acc.ACCESSORY_IDX).Count > 0);
		setAccIconStatus();
		
		setAccOptions();
	}
	
	private void setAccIconStatus()
	{
		if(user_acc == null || unit == null) return;
		if(user_acc.RANK < unit.RANK)
		{
			BuildUpStatusIcon.spriteName = "Button_Up_Yellow";
			BuildUpStatusIcon.GetComponent<Animation>().Play();
		}else
		{
			BuildUpStatusIcon.spriteName = "Button_Up_Dimmed";
			BuildUpStatusIcon.GetComponent<Animation>().Stop();
		}
	}
	
	private void setAccOptions()
	{
		clearGrid(ItemOptionGrid);

		// An accessory has exactly one option row, holding its OPTION text.
		GameObject grid_item = (GameObject)Instantiate(AccOptionPrefab);
		grid_item.transform.FindChild("Label").GetComponent<UILabel>().text = user_acc.OPTION;

		grid_item.transform.parent = ItemOptionGrid.transform;
		grid_item.transform.localScale = new Vector3(1, 1, 1);
		grid_item.transform.localPosition = new Vector3 (0, idx * ItemOptionGrid.cellHeight * -1, -10);
		grid_item.name = "STAT1_OPTION_"+(idx < 0? "0"+idx : ""+idx);
		idx++;

		resetPositoin(ItemOptionGrid);
	}
	
	private void setOwnAccs()
	{
		clearGrid (OwnItemGrid);

		// The manager filters the list by unit rank. Accessories this unit already owns are then
		// skipped in the loop below.
		List<EquipBox> own_item_list = MainDataManager.instance.GetEquipBoxList(unit.RANK);
		own_item_list.Sort((EquipBox i1, EquipBox i2) => ("ITEM_" + (10 - i1.RANK) + "_" + (50 - i1.LEVEL) ).CompareTo( "ITEM_" + (10 - i2.RANK) + "_" + (50 - i2.LEVEL)) );

		int item_idx = 0;
		foreach(EquipBox e in own_item_list)
		{
			if(e.OWNER_UNIT_SEQ != unit.UNIT_SEQ)
			{
				GameObject item_grid = (GameObject)Instantiate(OwnItemPrefab);
				item_grid.transform.parent = OwnItemGrid.transform;
				item_grid.transform.localScale = new Vector3(1, 1, 1);
				item_grid.transform.localPosition = new Vector3 (item_idx % OwnItemGrid.maxPerLine * OwnItemGrid.cellWidth, item_idx/OwnItemGrid.maxPerLine * OwnItemGrid.cellHeight * -1, -10);
				item_grid.name = "ITEM_"+(10-e.RANK)+"_"+(50 - e.LEVEL);
				item_grid.GetComponent<UserEquipMiniInfoController>().setUserAccessory(e, true);
				item_idx++;
			}
		}

		// Emptiness is judged by the count actually drawn, not the list size, since owned
		// accessories are skipped.
		OwnItemEmptyLayer.SetActive (item_idx == 0);
		OwnItemGrid.Reposition();
		resetPositoin(OwnItemGrid);
	}
	
	private void setAccRecipes()
	{
		int recipe_idx = 0;
		clearGrid (RecipeItemGrid);

		// This overload takes the unit, unlike the string-and-index lookup used for the build-up
		// button; each entry goes to the recipe prefab by message.
		var item_list = MainDataManager.instance.GetItemsUpgradeList(unit);
		foreach(var i in item_list)
		{
			recipe_idx++;
			GameObject recipe_item = (GameObject)Instantiate(RecipeItemPrefab);
			recipe_item.transform.parent = RecipeItemGrid.transform;
			recipe_item.transform.localScale = new Vector3(1, 1, 1);
			recipe_item.transform.localPosition = new Vector3 (0, 0, -10);
			recipe_item.name = "ITEM_"+(100 - recipe_idx);
			recipe_item.SendMessage("setAccessory", i);
		}
		
		RecipeItemGrid.Reposition();
		resetPositoin(RecipeItemGrid);
	}
	
	private void setTargetUserAcc(EquipBox target_user_acc)
	{
		target_user_item = null;
		this.target_user_acc = target_user_acc;
		TargetEquipLayer.SetActive(true);
		TargetEquipLayer.SendMessage("setUserAcc", target_user_acc);
	}

	private void showUpgradeInfo()
	{
		// Logs the step before any rank check, so it is recorded even when the upgrade is refused.
		ActionLogStatic.LogStep("11");

		if(user_item != null)
		{
			// Upgrading is refused with a toast when the equipment rank already equals the unit
			// rank; the popup opens only when they differ.
			if(user_item.RANK == unit.RANK)
			{
				MainViewController.ToastAlert (Localizer.Translate("착용한 영웅의 등급이 낮아 업그레이드할 수 없습니다."));
				return;
			}

			// Upgrade 출력층
			GameObject upgradePopup = (GameObject)Instantiate(Resources.Load("Popup/Popup_EquipUpgradeInfo", typeof(GameObject)));
			// The popup is created from a resource and parented under the named equip popup. Its
			// offset differs between items (67, -17) and accessories (0, 0).
			upgradePopup.transform.parent = GameObject.Find("Camera/04_Team/99_Popup/Popup_Equip").transform;
			upgradePopup.transform.localPosition = new Vector3(67.0f, -17.0f, -1000.0f);
			upgradePopup.transform.localScale = new Vector3(1, 1, 1);
			
			if(user_item != null)
			{
				upgradePopup.GetComponent<UpgradeEquipInfoController>().setMainEquip("ITEM", user_item.ITEM_IDX, user_item.USER_ITEM_SEQ);
			}

		}

		if(user_acc != null)
		{
			if(user_acc.RANK == unit.RANK)
			{
				MainViewController.ToastAlert (Localizer.Translate("착용한 영웅의 등급이 낮아 업그레이드할 수 없습니다."));
				return;
			}
			
			// Upgrade 출력층
			GameObject upgradePopup = (GameObject)Instantiate(Resources.Load("Popup/Popup_EquipUpgradeInfo", typeof(GameObject)));
			upgradePopup.transform.parent = GameObject.Find("Camera/04_Team/99_Popup/Popup_Equip").transform;
			upgradePopup.transform.localPosition = new Vector3(0, 0, -1000.0f);
			upgradePopup.transform.localScale = new Vector3(1, 1, 1);

			if(user_acc != null)
			{
				upgradePopup.GetComponent<UpgradeEquipInfoController>().setMainEquip("ACCESSORY", user_acc.ACCESSORY_IDX, user_acc.USER_ACCESSORY_SEQ);
			}
		}

	}

	private void showLevelUpLayer()
	{
		if(user_item != null)
		{
			// Levels below 10 open the level-up layer. At level 10 or above a toast is shown
			// instead.
			if(user_item.LEVEL < 10)
			{
				LevelUpLayer.SetActive(true);
				LevelUpLayer.SendMessage("setUserItem", user_item);
			}else
				MainViewController.ToastAlert (Localizer.Translate("최대 성장 장비입니다."));
		}

		// Only one of user_item and user_acc is set after either setter, so at most one branch
		// here runs.
		if(user_acc != null)
		{
			if(user_acc.LEVEL < 10)
			{
				LevelUpLayer.SetActive(true);
				LevelUpLayer.SendMessage("setUserAccessory", user_acc);
			}else
				MainViewController.ToastAlert (Localizer.Translate("최대 성장 장신구입니다."));
		}
	}
}
