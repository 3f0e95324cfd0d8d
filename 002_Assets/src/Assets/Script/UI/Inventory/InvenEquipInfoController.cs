/*
 * Drives an inventory detail panel for one selected equipment item or accessory. It fills the
 * icon, name, rank, level, experience, job type and owner widgets, rebuilds a grid of stat rows,
 * and switches the equip, unequip, level-up and upgrade button layers. A selection enters through
 * setUserItem or setUserAccessory; each clears the other field, so after either call at most one
 * of user_item and user_acc is set. Every refresh reads the record again by its sequence number
 * from MainDataManager, and a record that no longer resolves falls back to the empty layer. The
 * listeners registered in Start redraw the panel when shared data changes, and the callbacks for
 * unequip, sell and upgrade refresh this panel and the unit list.
 */
using System.Collections.Generic;
using System;
using EnumDefine;
using UnityEngine;

public class InvenEquipInfoController : MonoBehaviour
{
	public GameObject ItemLayer, EmptyLayer;
	public UISprite EquipIconSprite;
	public UILabel EquipNameLabel;
	public UISlider RankSlider;
	public UILabel EquipLevelLabel;
	public UILabel EquipExpPercLabel;
	public UISlider EquipExpSlider;
	public UISprite JobTypeIconSprite;
	public UILabel JobTypeLabel;
	public GameObject OwnHeroLayer;
	public UISprite OwnHeroSprite;
	public UISprite OwnHeroFrameSprite;

	public UIGrid ItemOptionGrid;
	public GameObject ItemOptionPrefab;
	public GameObject AccOptionPrefab;
	public UILabel ItemCountLabel;
	public UILabel MyItemCountLabel;
	public UILabel MaxItemCountLabel;

	public GameObject CancelBtnLayer, EquipBtnLayer, UnEquipBtnLayer;
	public GameObject ItemHeroPopupLayer, SrcItemPopupLayer, SrcAccPopupLayer, SellEquipPopupLayer, CommonBtnLayer;
	public GameObject UpgradeBtnLayer;
	public UILabel CostLabel;
	public GameObject GoldLevelUpLayer;
	public GameObject EquipUpgradeLayer;

	public GameObject LevelupEffectPrefab;

	public GameObject LevelUpLabelBtnLayer;
	public GameObject LevelUpBtnLayer;

	public GameObject PopupParent;

	/// <summary>
	/// Found in Start as the parent of ItemOptionGrid. It may be null, so every ResetPosition call
	/// checks it first.
	/// </summary>
	private UIDraggablePanel dragPanel;

	/// <summary>
	/// Holds the current selection as item or accessory. The setters keep at most one of user_item
	/// and user_acc non-null.
	/// </summary>
	UserItem user_item;
	/// <summary>
	/// Owner of the shown record, resolved from OWNER_UNIT_SEQ on each refresh. It is null when
	/// nothing resolves, which brings back the Equip button instead of UnEquip.
	/// </summary>
	UnitInfo unit;
	/// <summary>
	/// Row counter shared by every stat-row builder. clearGrid resets it to 0, and each drawn row
	/// moves it down one cellHeight.
	/// </summary>
	int idx;
	/// <summary>
	/// Preview record from setUpgradeUserItem. It is overlaid on the labels, while user_item stays
	/// the record that is actually shown.
	/// </summary>
	UserItem upgrade_user_item;

	A.UserAccessory user_acc;
	A.UserAccessory upgrade_user_acc;

	void Start()
	{
		dragPanel = ItemOptionGrid.transform.parent.GetComponent<UIDraggablePanel>();
		// Four listeners are registered here: Inven redraws the counts, EquipInfo and AcCEquipInfo
		// redraw the matching detail, and RefreshEquip runs setRecipeEnd.
		MainDataManager.instance.setListener(eEventType.Inven, gameObject, new MainDataManager.EventCallBackDelegate(setItemCount));
		// The counts are drawn once now so the labels are filled before the first Inven event
		// arrives.
		setItemCount();
		MainDataManager.getInstance2().setListener(eEventType.EquipInfo, gameObject, ()=>{
			setEquipItemInfo();
		});
		MainDataManager.getInstance2().setListener(eEventType.AcCEquipInfo, gameObject, ()=>{
			setEquipAccInfo();
		});
		MainDataManager.getInstance2().setListener(eEventType.RefreshEquip, gameObject, setRecipeEnd);
	}

	/// <summary>
	/// Redraws whichever of user_item or user_acc is currently set. Going through the full setter
	/// also updates the button layers and the selected list slot.
	/// </summary>
	public void reloadEquip(){
		if( user_item != null)
			setUserItem(user_item);
		if( user_acc != null)
			setUserAccessory(user_acc);
	}

	public void setUserItem(UserItem user_item)
	{
		setItemCount();
		// A null record or a zero sequence number both mean no selection. Either case shows
		// EmptyLayer and clears the shared selection keys in MainDataManager.
		if( user_item == null || user_item.USER_ITEM_SEQ == 0)
		{
			EmptyLayer.SetActive(true);
			ItemLayer.SetActive(false);

			MainDataManager.getInstance2().NowSelItemSeq = 0;
			MainDataManager.getInstance2().NowSelLayerName = string.Empty;

			return;
		}

		EmptyLayer.SetActive(false);
		ItemLayer.SetActive(true);
		gameObject.SetActive(true);

		// The previous object is captured before the field is replaced, so the level comparison
		// below can detect a level-up on the same item.
		UserItem user_item_prev = this.user_item;

		this.user_acc = null;
		this.user_item = user_item;

		MainDataManager.getInstance2().NowSelItemSeq = this.user_item.USER_ITEM_SEQ;
		// The shared layer key is "ITEM_" plus the sequence number, for example "ITEM_42". The
		// accessory path uses "ACC_" so the two kinds never collide.
		MainDataManager.getInstance2().NowSelLayerName = "ITEM_" + user_item.USER_ITEM_SEQ;
		setEquipItemInfo ();

		// The effect plays only when the same item comes back with a higher LEVEL, for example 4
		// before and 5 now. Selecting a different item never plays it.
		if( user_item_prev != null && user_item != null &&  user_item.USER_ITEM_SEQ == user_item_prev.USER_ITEM_SEQ && 
			user_item.LEVEL > user_item_prev.LEVEL)
		{
			effectLevelup();
		}

		LevelUpBtnLayer.SetActive(true);
		LevelUpLabelBtnLayer.SetActive(true);
		UpgradeBtnLayer.SetActive(false);


		// Below MAX_LEVEL only the level-up button shows. At or above it, the upgrade button
		// appears only if the recipe list returned for this ITEM_IDX has any entries.
		if( user_item.LEVEL < user_item.ITEM.MAX_LEVEL)
		{
			UpgradeBtnLayer.SetActive(false);
			LevelUpBtnLayer.SetActive(true);
		}
		else if( user_item.LEVEL >= user_item.ITEM.MAX_LEVEL)
		{
			List<A.RecipeInfo> listComposite = MainDataManager.GetStageManager().B("ITEM", user_item.ITEM_IDX);
			UpgradeBtnLayer.SetActive(listComposite.Count > 0);
			LevelUpBtnLayer.SetActive(false);
		}

		// The parent GameObject must carry a NewInvenEquipListController. Otherwise GetComponent
		// returns null and this line throws.
		this.gameObject.transform.parent.gameObject.GetComponent<NewInvenEquipListController>().selectEquipSlot(new UserEquip(user_item));
	}

	public void setEquipItemInfo()
	{
		if( user_item == null || user_item.USER_ITEM_SEQ == 0 )
			return;

		// The record is fetched again by sequence number so the panel shows current values rather
		// than the object it was handed.
		user_item = MainDataManager.instance.getUserItem (user_item.USER_ITEM_SEQ);

		// If the record no longer resolves, setUserItem receives null or a zero sequence and
		// returns early through the empty branch. So this mutual call cannot loop.
		if( user_item == null || user_item.USER_ITEM_SEQ == 0)
		{
			setUserItem(user_item);
			return;
		}
		EquipIconSprite.spriteName = user_item.SPRITE_NAME;
		EquipNameLabel.text = user_item.NAME;

		// Rank maps onto a 0 to 1 slider by dividing by 7. For example, RANK 3 gives about 0.43,
		// and any rank above 7 pushes past 1.
		RankSlider.sliderValue = (((float)user_item.RANK)/7.0f);
		EquipLevelLabel.text = "LV " + user_item.LEVEL;
		EquipExpPercLabel.text = user_item.ITEM_EXP_PERC + "%";
		// The experience percentage becomes a slider fraction: 45 gives 0.45.
		EquipExpSlider.sliderValue = ((float)user_item.ITEM_EXP_PERC/100.0f);

		JobTypeIconSprite.gameObject.SetActive(true);
		JobTypeLabel.gameObject.SetActive(true);
		A.KR.B(JobTypeIconSprite, user_item.JOB_TYPE);
		JobTypeLabel.text = A.KR.B(user_item.JOB_TYPE,user_item.SLOT);

		long unit_seq = user_item.OWNER_UNIT_SEQ;
		unit = MainDataManager.instance.getUnitBySeq(unit_seq);

		if( unit != null)
		{
			EquipBtnLayer.SetActive(false);
			UnEquipBtnLayer.SetActive(true);
			OwnHeroLayer.SetActive(true);

			OwnHeroSprite.spriteName = unit.SPRITE_NAME;
			if( OwnHeroFrameSprite != null)
			{
				OwnHeroFrameSprite.spriteName = unit.HERO.H;
			}

		}else{
			EquipBtnLayer.SetActive(true);
			UnEquipBtnLayer.SetActive(false);
			OwnHeroLayer.SetActive(false);
		}

		// The cost shows 0 until a preview is applied through setUpgradeUserItem.
		CostLabel.text = string.Format("{0:#,0}", 0);

		setItemOptions(user_item);

		// At LEVEL 10 or higher the source-item popup is hidden and the common buttons come back.
		// This matches showSrcItemLayer, which refuses to open at that level.
		if( user_item.LEVEL >= 10)
		{
			SrcItemPopupLayer.SetActive(false);
			CommonBtnLayer.SetActive(true);
		}
	}

	public void setRecipeEnd()
	{
		if( this.gameObject.activeInHierarchy )
		{
		}
	}

	void effectLevelup()
	{
		// The effect is parented under the level label and placed at z -10, in the same local
		// frame as that label.
		GameObject obj = (GameObject)Instantiate(LevelupEffectPrefab);

		obj.transform.parent = EquipLevelLabel.transform;
		obj.transform.localPosition = new Vector3(0,0,-10);
	}

	public void setUpgradeUserItem(UserItem uui)
	{
		upgrade_user_item = uui;
		// The level turns blue only when the preview level differs from the current one, otherwise
		// it stays white. For example, 5 going to 6 shows "LV [00b4ff]6[-]".
		EquipLevelLabel.text = "LV " + (user_item.LEVEL == upgrade_user_item.LEVEL ? "[ffffff]" : "[00b4ff]")+upgrade_user_item.LEVEL + "[-]";
		EquipExpPercLabel.text = upgrade_user_item.ITEM_EXP_PERC + "%";
		EquipExpSlider.sliderValue = ((float)upgrade_user_item.ITEM_EXP_PERC/100.0f);
		setUpdateItemOptions(uui);
		// The "{0:#,0}" format adds group separators, so 12500 shows as "12,500".
		CostLabel.text = string.Format("{0:#,0}", uui.UPGRADE_COST);
	}

	private void setItemOptions(UserItem ui)
	{
		// idx restarts at 0 here, so the first row is placed at y 0.
		clearGrid(ItemOptionGrid);

		// Each of the four base stats gets a row only when its value is above 0.
		drawStat1(ui.STRENGTH, "힘".Localize());
		drawStat1(ui.STAMINA, "체력".Localize());
		drawStat1(ui.INTELLIGENCE, "지능".Localize());
		drawStat1(ui.AGILITY, "민첩".Localize());

		// Each pair supplies a value getter and a label getter for one derived stat. drawStat2
		// draws a row only when the value is positive.
		drawStat2((UserItem item)=>{return item.S_HP;}, (UserItem item)=>{return item.NM_HP;});
		drawStat2((UserItem item)=>{return item.S_PATT;}, (UserItem item)=>{return item.NM_PATT;});
		drawStat2((UserItem item)=>{return item.S_MATT;}, (UserItem item)=>{return item.NM_MATT;});
		drawStat2((UserItem item)=>{return item.S_PDEF;}, (UserItem item)=>{return item.NM_PDEF;});
		drawStat2((UserItem item)=>{return item.S_MDEF;}, (UserItem item)=>{return item.NM_MDEF;});
		drawStat2((UserItem item)=>{return item.S_HEAL_POWER;}, (UserItem item)=>{return item.NM_HEAL_POWER;});
		drawStat2((UserItem item)=>{return item.S_CRI_POWER;}, (UserItem item)=>{return item.NM_CRI_POWER;});        
		drawStat2((UserItem item)=>{return item.S_ATT_SPEED;}, (UserItem item)=>{return item.NM_ATT_SPEED;});
		drawStat2((UserItem item)=>{return item.S_HITRATE_POWER;}, (UserItem item)=>{return item.NM_HITRATE_POWER;});
		drawStat2((UserItem item)=>{return item.S_DODGE_POWER;}, (UserItem item)=>{return item.NM_DODGE_POWER;});
		drawStat2((UserItem item)=>{return item.S_P_PENETRATION;}, (UserItem item)=>{return item.NM_P_PENETRATION;});
		drawStat2((UserItem item)=>{return item.S_M_PENETRATION;}, (UserItem item)=>{return item.NM_M_PENETRATION;});
		drawStat2((UserItem item)=>{return item.S_DAMAGE_REDUCE_POWER;}, (UserItem item)=>{return item.NM_DAMAGE_REDUCE_POWER;});
		drawStat2((UserItem item)=>{return item.S_SKILL_ATTACK_SPEED;}, (UserItem item)=>{return item.NM_SKILL_ATTACK_SPEED;});
		drawStat2((UserItem item)=>{return item.S_REGISTCC;}, (UserItem item)=>{return item.NM_REGISTCC;});
		drawStat2((UserItem item)=>{return item.S_REGISTDISEASE;}, (UserItem item)=>{return item.NM_REGISTDISEASE;});

		// The scroll position is reset before Reposition so a rebuilt list starts at its top.
		if( dragPanel != null)
			dragPanel.ResetPosition();

		ItemOptionGrid.Reposition();

	}

	private void setUpdateItemOptions(UserItem ui)
	{
		clearGrid(ItemOptionGrid);

		// The current value comes from user_item and the preview value from ui. The difference is
		// drawn as a blue bonus.
		drawUpdateStat1(user_item.STRENGTH, "힘".Localize(), ui.STRENGTH);
		drawUpdateStat1(user_item.STAMINA, "체력".Localize(), ui.STAMINA);
		drawUpdateStat1(user_item.INTELLIGENCE, "지능".Localize(), ui.INTELLIGENCE);
		drawUpdateStat1(user_item.AGILITY, "민첩".Localize(), ui.AGILITY);

		// These rows read user_item through drawStat2, not ui, so they show the current record's
		// values.
		drawStat2((UserItem item)=>{return item.S_HP;}, (UserItem item)=>{return item.NM_HP;});
		drawStat2((UserItem item)=>{return item.S_PATT;}, (UserItem item)=>{return item.NM_PATT;});
		drawStat2((UserItem item)=>{return item.S_MATT;}, (UserItem item)=>{return item.NM_MATT;});
		drawStat2((UserItem item)=>{return item.S_PDEF;}, (UserItem item)=>{return item.NM_PDEF;});
		drawStat2((UserItem item)=>{return item.S_MDEF;}, (UserItem item)=>{return item.NM_MDEF;});
		drawStat2((UserItem item)=>{return item.S_HEAL_POWER;}, (UserItem item)=>{return item.NM_HEAL_POWER;});
		drawStat2((UserItem item)=>{return item.S_CRI_POWER;}, (UserItem item)=>{return item.NM_CRI_POWER;});        
		drawStat2((UserItem item)=>{return item.S_ATT_SPEED;}, (UserItem item)=>{return item.NM_ATT_SPEED;});
		drawStat2((UserItem item)=>{return item.S_HITRATE_POWER;}, (UserItem item)=>{return item.NM_HITRATE_POWER;});
		drawStat2((UserItem item)=>{return item.S_DODGE_POWER;}, (UserItem item)=>{return item.NM_DODGE_POWER;});
		drawStat2((UserItem item)=>{return item.S_P_PENETRATION;}, (UserItem item)=>{return item.NM_P_PENETRATION;});
		drawStat2((UserItem item)=>{return item.S_M_PENETRATION;}, (UserItem item)=>{return item.NM_M_PENETRATION;});
		drawStat2((UserItem item)=>{return item.S_DAMAGE_REDUCE_POWER;}, (UserItem item)=>{return item.NM_DAMAGE_REDUCE_POWER;});
		drawStat2((UserItem item)=>{return item.S_SKILL_ATTACK_SPEED;}, (UserItem item)=>{return item.NM_SKILL_ATTACK_SPEED;});
		drawStat2((UserItem item)=>{return item.S_REGISTCC;}, (UserItem item)=>{return item.NM_REGISTCC;});
		drawStat2((UserItem item)=>{return item.S_REGISTDISEASE;}, (UserItem item)=>{return item.NM_REGISTDISEASE;});

		if( dragPanel != null)
			dragPanel.ResetPosition();
		
		ItemOptionGrid.Reposition();
	}

	/// <summary>
	/// Skips values of zero or below, so rows stay compact. A row's y is -idx times cellHeight, so
	/// with a cellHeight of 40 the third row sits at -80.
	/// </summary>
	public void drawStat1(int stat, string label)
	{
		if( stat > 0)
		{
			GameObject obj = (GameObject)Instantiate(ItemOptionPrefab);
			obj.transform.FindChild("Label").GetComponent<UILabel>().text = label;
			obj.transform.FindChild("Label_Stat").GetComponent<UILabel>().text = stat.ToString();
			obj.transform.parent = ItemOptionGrid.transform;
			obj.transform.localScale = new Vector3(1f, 1f, 1f);
			obj.transform.localPosition = new Vector3(0f, (float)(idx*ItemOptionGrid.cellHeight)*-1, -10);

			obj.name = "STAT1_OPTION_" + ((idx<0) ? "0"+idx : ""+idx);
			idx++;
		}
	}

	/// <summary>
	/// Unlike drawStat1, this always draws a row, even for zero. The bonus is add minus stat: 10
	/// and 15 give "10 [00b4ff]+5[-]", and a lower preview shows "+-3".
	/// </summary>
	public void drawUpdateStat1(int stat, string label, int add)
	{
		GameObject obj = (GameObject)Instantiate(ItemOptionPrefab);
		obj.transform.FindChild("Label").GetComponent<UILabel>().text = label;
		obj.transform.FindChild("Label_Stat").GetComponent<UILabel>().text = stat + " [00b4ff]+" + (add-stat) + "[-]";

		obj.transform.parent = ItemOptionGrid.transform;
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		obj.transform.localPosition = new Vector3(0f, (float)(idx*ItemOptionGrid.cellHeight)*-1, -10f);

		obj.name = "STAT1_OPTION_" + ((idx<0) ? "0"+idx : ""+idx);
		idx++;
	}

	/// <summary>
	/// Both getters are always run against the field user_item, whatever record the caller is
	/// previewing.
	/// </summary>
	public void drawStat2(Func<UserItem, int> t, Func<UserItem, string> t2)
	{
		if( t(user_item) > 0)
		{
			GameObject obj = (GameObject)Instantiate(ItemOptionPrefab);
			obj.transform.FindChild("Label").GetComponent<UILabel>().text = t2(user_item);
			obj.transform.FindChild("Label_Stat").GetComponent<UILabel>().text = t(user_item).ToString();
			obj.transform.parent = ItemOptionGrid.transform;
			obj.transform.localScale = new Vector3(1f, 1f, 1f);
			obj.transform.localPosition = new Vector3(0f, (float)(idx*ItemOptionGrid.cellHeight)*-1, -10);

			obj.name = "STAT2_OPTION_" + ((idx<0) ? "0"+idx : ""+idx);
			idx++;
		}
	}

	/// <summary>
	/// Follows the same flow as setUserItem but uses the accessory keys and fields. It does not
	/// call gameObject.SetActive(true) as setUserItem does.
	/// </summary>
	public void setUserAccessory(A.UserAccessory user_acc)
	{
		setItemCount();
		if( user_acc == null || user_acc.USER_ACCESSORY_SEQ == 0)
		{
			EmptyLayer.SetActive(true);
			ItemLayer.SetActive(false);

			MainDataManager.getInstance2().NowSelAccSeq = 0;
			MainDataManager.getInstance2().NowSelLayerName = string.Empty;

			return;
		}

		EmptyLayer.SetActive(false);
		ItemLayer.SetActive(true);

		A.UserAccessory user_acc_prev = this.user_acc;

		// The item selection is cleared so the methods that check both fields act only on this
		// accessory.
		this.user_item = null;
		this.user_acc = user_acc;

		MainDataManager.getInstance2().NowSelAccSeq = this.user_acc.USER_ACCESSORY_SEQ;
		// The shared layer key becomes "ACC_" plus the sequence number, for example "ACC_7".
		MainDataManager.getInstance2().NowSelLayerName = "ACC_" + this.user_acc.USER_ACCESSORY_SEQ;
		setEquipAccInfo();

		if( user_acc_prev != null && user_acc != null &&  user_acc.USER_ACCESSORY_SEQ == user_acc_prev.USER_ACCESSORY_SEQ &&
			user_acc.LEVEL > user_acc_prev.LEVEL)
		{
			effectLevelup();
		}

		LevelUpBtnLayer.SetActive(true);
		LevelUpLabelBtnLayer.SetActive(true);
		UpgradeBtnLayer.SetActive(false);


		if( user_acc.ACCESSORY.MAX_LEVEL < user_acc.ACCESSORY.MAX_LEVEL)
		{
			UpgradeBtnLayer.SetActive(false);
			LevelUpBtnLayer.SetActive(true);
		}
		else if( user_acc.LEVEL >= user_acc.ACCESSORY.MAX_LEVEL)
		{
			// The recipe lookup uses the "ACCESSORY" kind and ACCESSORY_IDX. The upgrade button
			// shows only when that list has any entries.
			List<A.RecipeInfo> listComposite = MainDataManager.GetStageManager().B("ACCESSORY", user_acc.ACCESSORY_IDX);
			UpgradeBtnLayer.SetActive(listComposite.Count > 0);
			LevelUpBtnLayer.SetActive(false);
		}
		this.gameObject.transform.parent.gameObject.GetComponent<NewInvenEquipListController>().selectEquipSlot(new UserEquip(user_acc));
	}

	public void setUpgradeUserAcc(A.UserAccessory uui)
	{
		upgrade_user_acc = uui;
		// The level is colored just as in setUpgradeUserItem, but compared against the current
		// user_acc's LEVEL.
		EquipLevelLabel.text = "LV " + (user_acc.LEVEL == upgrade_user_acc.LEVEL ? "[ffffff]" : "[00b4ff]") + upgrade_user_acc.LEVEL + "[-]";
		EquipExpPercLabel.text = upgrade_user_acc.ACC_EXP_PERC + "%";
		EquipExpSlider.sliderValue = ((float)upgrade_user_acc.ACC_EXP_PERC/100.0f);
		setAccOptions(uui);
		CostLabel.text = string.Format("{0:#,0}", uui.UPGRADE_COST);
	}

	public void setEquipAccInfo()
	{
		if( user_acc == null || user_acc.USER_ACCESSORY_SEQ == 0 )
			return;

		// Fetches the accessory again by sequence number. If it no longer resolves,
		// setUserAccessory takes the empty branch and returns.
		user_acc = MainDataManager.instance.getUserAccessoryBySeq (user_acc.USER_ACCESSORY_SEQ);

		if( user_acc == null || user_acc.USER_ACCESSORY_SEQ == 0)
		{
			setUserAccessory(user_acc);
			return;
		}
		EquipIconSprite.spriteName = user_acc.ACCESSORY.SPRITE_NAME;
		EquipNameLabel.text = user_acc.ACCESSORY.NAME;

		// The slider uses the accessory template's GRADE instead of a per-instance rank, still
		// divided by 7.
		RankSlider.sliderValue = (((float)user_acc.ACCESSORY.GRADE)/7.0f);
		EquipLevelLabel.text = "LV " + user_acc.LEVEL;
		EquipExpPercLabel.text = user_acc.ACC_EXP_PERC + "%";
		EquipExpSlider.sliderValue = ((float)user_acc.ACC_EXP_PERC/100.0f);

		// Accessories show the text label but hide the job-type icon. setEquipItemInfo turns that
		// icon back on.
		JobTypeIconSprite.gameObject.SetActive(false);
		JobTypeLabel.gameObject.SetActive(true);
		JobTypeLabel.text = "장신구".Localize();

		long unit_seq = user_acc.OWNER_UNIT_SEQ;
		unit = MainDataManager.instance.getUnitBySeq(unit_seq);

		if( unit != null)
		{
			EquipBtnLayer.SetActive(false);
			UnEquipBtnLayer.SetActive(true);
			OwnHeroLayer.SetActive(true);

			OwnHeroSprite.spriteName = unit.SPRITE_NAME;
			if( OwnHeroFrameSprite != null)
			{
				OwnHeroFrameSprite.spriteName = unit.HERO.H;
			}

		}else{
			EquipBtnLayer.SetActive(true);
			UnEquipBtnLayer.SetActive(false);
			OwnHeroLayer.SetActive(false);
		}

		CostLabel.text = string.Format("{0:#,0}", 0);

		setAccOptions();

		if( user_acc.LEVEL >= 10)
		{
			SrcAccPopupLayer.SetActive(false);
			CommonBtnLayer.SetActive(true);
		}
	}

	/// <summary>
	/// Draws one row holding the template's DESCRIPTION text. clearGrid runs first, so idx is 0 and
	/// the row sits at the top.
	/// </summary>
	private void setAccOptions()
	{
		clearGrid(ItemOptionGrid);
		GameObject obj = (GameObject)Instantiate(AccOptionPrefab);
		obj.transform.FindChild("Label").GetComponent<UILabel>().text = user_acc.ACCESSORY.DESCRIPTION;

		obj.transform.parent = ItemOptionGrid.transform;
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		obj.transform.localPosition = new Vector3(0f, (float)(idx*ItemOptionGrid.cellHeight)*-1, -10);

		obj.name = "STAT1_OPTION_" + ((idx<0) ? "0"+idx : ""+idx);
		idx++;
	}

	/// <summary>
	/// The overload used by the accessory preview. It also draws a single row, but from ua's
	/// template rather than user_acc's.
	/// </summary>
	private void setAccOptions(A.UserAccessory ua)
	{
		clearGrid(ItemOptionGrid);
		GameObject obj = (GameObject)Instantiate(AccOptionPrefab);
		obj.transform.FindChild("Label").GetComponent<UILabel>().text = ua.ACCESSORY.C;

		obj.transform.parent = ItemOptionGrid.transform;
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		obj.transform.localPosition = new Vector3(0f, (float)(idx*ItemOptionGrid.cellHeight)*-1, -10);

		obj.name = "STAT1_OPTION_" + ((idx<0) ? "0"+idx : ""+idx);
		idx++;
	}

	private void clearGrid(UIGrid grid)
	{
		idx = 0;
		grid.transform.Clear();
	}

	private void clearEquip()
	{
		// Each request is sent to the battle manager by sequence number. Its outcome arrives later
		// in cbClearItem or cbClearAcc.
		if( user_item != null)
			MainDataManager.GetBattleManager().H(user_item.USER_ITEM_SEQ, cbClearItem);
		if( user_acc != null)
			MainDataManager.GetBattleManager().I(user_acc.USER_ACCESSORY_SEQ, cbClearAcc);
	}

	private void cbClearItem(A.VLB ret)
	{
		if( ret.RESULT )
		{
			// The sequence number is read before the field is replaced, and the record is then
			// fetched again so the panel reflects the server's change.
			long user_item_seq = user_item.USER_ITEM_SEQ;
			user_item = MainDataManager.instance.getUserItem(user_item_seq);
			setUserItem(user_item);
			resetUnitEquip();
			// Raises RefreshEquip after the local redraw so other listeners can update too.
			MainDataManager.getInstance2().callEvent(eCallEventType.RefreshEquip);
		}else{
			GameLog.Print("장비해제오류");
		}
	}

	private void cbClearAcc(A.VLB ret)
	{
		if( ret.RESULT )
		{
			long user_acc_seq = user_acc.USER_ACCESSORY_SEQ;
			user_acc = MainDataManager.instance.getUserAccessoryBySeq(user_acc_seq);
			setUserAccessory(user_acc);
			resetUnitEquip();
			MainDataManager.getInstance2().callEvent(eCallEventType.RefreshEquip);
		}else{
			GameLog.Print("장신구해제오류");
		}
	}


	private void addEquip()
	{
		// The popup is activated before SendMessage. The method name picks the hero list for items
		// or for accessories.
		ItemHeroPopupLayer.SetActive(true);
		if( user_item != null)
		{
			ItemHeroPopupLayer.SendMessage("drawHeroList");
		}
		if( user_acc != null)
		{
			ItemHeroPopupLayer.SendMessage("drawHeroListAcc");
		}
	}

	private void showSellEquipLayer()
	{
		SellEquipPopupLayer.SetActive(true);
	}

	private void showSrcItemLayer()
	{
		if( user_item != null)
		{
			// Growth through source materials is capped at LEVEL 10 and shows a localized toast
			// instead of opening the popup.
			if( user_item.LEVEL >= 10)
			{
				MainViewController.ToastAlert("최대 성장 장비입니다.".Localize());
				return;
			}
			SrcItemPopupLayer.SetActive(true);
			SrcItemPopupLayer.SendMessage("drawItemList");
		}else{
			// The else branch reads user_acc.LEVEL, so it needs an accessory to be selected.
			if( user_acc.LEVEL >= 10)
			{
				MainViewController.ToastAlert("최대 성장 장신구입니다.".Localize());
				return;
			}
			SrcAccPopupLayer.SetActive(true);
			SrcAccPopupLayer.SendMessage("drawItemList");
		}

		// The common buttons stay hidden while a source popup is open. closeItemSrcLayer and
		// closeAccSrcLayer bring them back.
		CommonBtnLayer.SetActive(false);
	}



	public void showGoldLvUpLayer()
	{
		// The serialized GoldLevelUpLayer reference is replaced by the object that
		// showEquipLevelUp returns under PopupParent. This needs an object named "00_Common" in
		// the scene.
		GoldLevelUpLayer = GameObject.Find("00_Common").GetComponent<MainViewController>().showEquipLevelUp(PopupParent) ;
		if( user_item != null)
		{
			GoldLevelUpLayer.GetComponent<UnitEquipLevelUpController>().setUserItem(user_item);
		}
		if( user_acc != null)
		{
			GoldLevelUpLayer.GetComponent<UnitEquipLevelUpController>().setUserAccessory(user_acc);
		}


	}

	public void closeItemSrcLayer()
	{
		CommonBtnLayer.SetActive(true);
		// Running the full setter again redraws the values and buttons after the popup closes.
		setUserItem(user_item);
	}

	public void closeAccSrcLayer()
	{
		CommonBtnLayer.SetActive(true);
		setUserAccessory(user_acc);
	}

	void setItemCount()
	{
		// Shows the size of the collection from gjq() against the user's ITEM_COUNT, for example
		// "37 / 100".
		int my_item_count = MainDataManager.GetBattleManager().gjq().Count;
		A.UserInfo uc = MainDataManager.instance.getUserInfo();
		// Each label is optional. The split my/max labels are written only when both are present.
		if( ItemCountLabel != null)
			ItemCountLabel.text = my_item_count + " / " + uc.ITEM_COUNT;

		if( MyItemCountLabel != null && MaxItemCountLabel != null)
		{
			MyItemCountLabel.text = my_item_count.ToString();
			MaxItemCountLabel.text = "/"+uc.ITEM_COUNT;
		}
	}

	private void updateItem()
	{
		if( user_item != null)
		{
			// SendMessage calls updateItem on the popup that matches the current selection.
			SrcItemPopupLayer.SendMessage("updateItem");
		}
		if( user_acc != null)
		{
			SrcAccPopupLayer.SendMessage("updateItem");
		}
	}





	private void sellEquip()
	{
		if( user_item != null)
		{
			bool equiped = false;
			// The item counts as equipped only when its owner sequence is positive and resolves to
			// a unit with a positive UNIT_SEQ.
			if( user_item.OWNER_UNIT_SEQ > 0)
			{
				UnitInfo ui = MainDataManager.instance.getUnitBySeq(user_item.OWNER_UNIT_SEQ);
				if( ui != null && ui.UNIT_SEQ > 0)
				{
					equiped = true;
				}
			}
			string message = "<_ACC_NAME_>\n[FFFF00]_GOLD_ 골드[-]에 판매하시겠습니까?".Localize();
			if( equiped)
			{
				message = "<_ACC_NAME_>\n[FFFF00]_GOLD_ 골드[-]에 판매하시겠습니까?\n\n[FF0000][착용 중인 장비입니다.][-]".Localize();
			}

			// The placeholders are replaced after Localize, so a translation must keep the
			// _ACC_NAME_ and _GOLD_ tokens. A SELL_COST of 1500 shows as "1,500".
			GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(message.Replace("_ACC_NAME_", user_item.NAME).Replace("_GOLD_", string.Format("{0:#,0}", user_item.SELL_COST)), doSellItem);
		}
		if( user_acc != null)
		{
			bool equiped = false;
			if( user_acc.OWNER_UNIT_SEQ > 0)
			{
				UnitInfo ui = MainDataManager.instance.getUnitBySeq(user_acc.OWNER_UNIT_SEQ);
				if( ui != null && ui.UNIT_SEQ > 0)
				{
					equiped = true;
				}
			}
			string message = "<_ACC_NAME_>\n[FFFF00]_GOLD_ 골드[-]에 판매하시겠습니까?".Localize();
			if( equiped)
			{
				message = "<_ACC_NAME_>\n[FFFF00]_GOLD_ 골드[-]에 판매하시겠습니까?\n\n[FF0000][영웅에 장착중인 장비입니다.][-]".Localize();
			}

			// Accessories take their name and sell price from the ACCESSORY template, not from the
			// instance.
			GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(message.Replace("_ACC_NAME_", user_acc.ACCESSORY.NAME).Replace("_GOLD_", string.Format("{0:#,0}", user_acc.ACCESSORY.SELL_COST)), doSellAcc);
		}
	}

	public void doSellItem()
	{
		// Uses the current user_item's sequence number when the confirm dialog invokes this
		// method.
		MainDataManager.GetBattleManager().J(user_item.USER_ITEM_SEQ, _cbDoSellItem);
	}

	public void _cbDoSellItem(A.VLB ret)
	{
		// The unit list is refreshed without reading ret.
		resetUnitEquip();
	}

	public void doSellAcc()
	{
		MainDataManager.GetBattleManager().K(user_acc.USER_ACCESSORY_SEQ, _cbDoSellIAcc);
	}

	public void _cbDoSellIAcc(A.VLB ret)
	{
		resetUnitEquip();
	}

	private void resetUnitEquip()
	{
		// Finds AllUnitListController on the object returned for this hierarchy path and asks it
		// to refresh equipment info.
		A.RR.B("Camera/04_Team/01_List/00_Unit_All_New").GetComponent<AllUnitListController>().setUnitEquipInfoUpdate();
	}

	private void showUpgradeInfo()
	{
		// The EquipUpgradeLayer field is replaced by the popup created under PopupParent. The code
		// below configures it.
		EquipUpgradeLayer = GameObject.Find("00_Common").GetComponent<MainViewController>().showEquipUpgrade(PopupParent);
		if( user_item != null)
		{
			if( user_item.OWNER_UNIT_SEQ > 0)
			{
				UnitInfo ui = MainDataManager.instance.getUnitBySeq(user_item.OWNER_UNIT_SEQ);
				if( ui != null)
				{
					// This call is made only when the owner resolves, and its callback is empty.
					// The source item is handed over without waiting for a reply.
					MainDataManager.GetBattleManager().H(user_item.USER_ITEM_SEQ, delegate(A.VLB ret) {});
				}
			}
			EquipUpgradeLayer.GetComponent<EquipUpgradeController>().setUpgradeSrcItem(user_item);
		}
		if( user_acc != null)
		{
			if( user_acc.OWNER_UNIT_SEQ > 0)
			{
				UnitInfo ui = MainDataManager.instance.getUnitBySeq(user_acc.OWNER_UNIT_SEQ);
				if( ui != null)
				{
					// Follows the same pattern for accessories: the request is sent only for a
					// resolved owner, and its result is ignored.
					MainDataManager.GetBattleManager().I(user_acc.USER_ACCESSORY_SEQ, delegate(A.VLB ret) {});
				}
			}
			EquipUpgradeLayer.GetComponent<EquipUpgradeController>().setUpgradeSrcAccessory(user_acc);
		}
	}
}
