/*
 * Shows one equipped item or accessory in a team-menu panel: icon, level, name, a rank slider, a
 * grid of stat rows, and whichever of the level-up or upgrade buttons applies. setUserItem and
 * setUserAccessory each store their object and null the other, so equipUpgrade, showEquipInfo and
 * clearEquip act on the one set most recently. Stat rows are built by the draw methods, which
 * share the idx counter to stack rows downward, and clearGrid resets that counter before each
 * rebuild. After clearEquip's callback, reload or reload2 sends refresh messages to the hero
 * popup, its equip layer and the unit list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameCore;

public class EquipedItemInfoController : MonoBehaviour
{
	public UISprite IconSprite;
	public UILabel LevelLabel;
	public UILabel ItemNameLabel;
	public UISlider RankSlider;
	public GameObject UpgradeLayer;
	public GameObject LevelUpLayer;
	public UILabel BtnLabel;
	public GameObject UpgradeBtnLayer;
	public GameObject LvUpBtnLayer;
	public UIGrid StatGrid;
	public GameObject ItemStatPrefab;
	public GameObject AccStatPrefab;
	public GameObject PopupParent;
	/// <summary>
	/// After either setter runs, only one of user_item and user_acc is non-null; the setter sets
	/// the other to null.
	/// </summary>
	private UserItem user_item;
	private A.UserAccessory user_acc;
	/// <summary>
	/// Row counter for StatGrid: each drawn row is placed at -idx * cellHeight and then increments
	/// it, and clearGrid sets it back to 0.
	/// </summary>
	private int idx;
	/// <summary>
	/// Fills the panel from an item, and the level label's visibility follows
	/// MainDataManager.EquipLVDisplay.
	/// </summary>
	public void setUserItem(UserItem user_item)
	{
		this.IconSprite.spriteName = user_item.SPRITE_NAME;
		this.LevelLabel.text = "LV " + user_item.LEVEL.ToString();
		this.LevelLabel.gameObject.SetActive(MainDataManager.EquipLVDisplay);
		this.ItemNameLabel.text = user_item.NAME;
		// Rank is divided by 7, so rank 7 fills the slider and rank 3 gives about 0.43.
		this.RankSlider.sliderValue = (float)user_item.RANK / 7f;
		// This must be assigned before setItemOptions runs, because drawStat2 reads this field
		// rather than the parameter.
		this.user_item = user_item;
		this.user_acc = null;
		this.setItemOptions(user_item);
		// Both buttons are hidden first. Below max level only the level-up button shows; at max
		// level the upgrade button shows only when B returns at least one recipe for this item
		// index.
		this.UpgradeBtnLayer.SetActive(false);
		this.LvUpBtnLayer.SetActive(false);
		if (user_item.LEVEL < user_item.ITEM.MAX_LEVEL)
		{
			this.LvUpBtnLayer.SetActive(true);
		}
		else
		{
			List<A.RecipeInfo> list = MainDataManager.GetStageManager().B("ITEM", user_item.ITEM_IDX);
			this.UpgradeBtnLayer.SetActive(list.Count > 0);
			this.LvUpBtnLayer.SetActive(false);
		}
	}
	/// <summary>
	/// Accessory counterpart of setUserItem; it uses GRADE for the slider and leaves LevelLabel's
	/// active state as it was.
	/// </summary>
	public void setUserAccessory(A.UserAccessory user_acc)
	{
		this.user_acc = user_acc;
		this.user_item = null;
		this.IconSprite.spriteName = user_acc.SPRITE_NAME;
		this.LevelLabel.text = "LV " + user_acc.LEVEL;
		this.ItemNameLabel.text = user_acc.NAME;
		this.RankSlider.sliderValue = (float)user_acc.GRADE / 7f;
		this.setAccOptions(user_acc);
		this.UpgradeBtnLayer.SetActive(false);
		this.LvUpBtnLayer.SetActive(false);
		if (user_acc.LEVEL < user_acc.ACCESSORY.MAX_LEVEL)
		{
			this.LvUpBtnLayer.SetActive(true);
		}
		else
		{
			List<A.RecipeInfo> list = MainDataManager.GetStageManager().B("ACCESSORY", user_acc.ACCESSORY_IDX);
			this.UpgradeBtnLayer.SetActive(list.Count > 0);
			this.LvUpBtnLayer.SetActive(false);
		}
	}
	public void clearEquip()
	{
		if (this.user_item != null)
		{
			MainDataManager.GetBattleManager().H(this.user_item.USER_ITEM_SEQ, delegate(A.VLB ret)
			{
				this.reload();
			});
		}
		if (this.user_acc != null)
		{
			MainDataManager.GetBattleManager().I(this.user_acc.USER_ACCESSORY_SEQ, delegate(A.VLB ret)
			{
				this.reload2();
			});
		}
	}
	/// <summary>
	/// Sends reloadUnit to the object A.RR.B returns for the hero popup path and reloadEquip to its
	/// equip layer, then has the all-units list refresh its equip info.
	/// </summary>
	private void reload()
	{
		A.RR.B("04_Team/99_Popup/Popup_Hero").SendMessage("reloadUnit");
		A.RR.B("04_Team/99_Popup/Popup_Hero/09_EquipLayer").SendMessage("reloadEquip");
		A.RR.B("Camera/04_Team/01_List/00_Unit_All_New").GetComponent<AllUnitListController>().setUnitEquipInfoUpdate();
	}
	/// <summary>
	/// Same as reload, but sends reloadUnit2 to the hero popup.
	/// </summary>
	private void reload2()
	{
		A.RR.B("04_Team/99_Popup/Popup_Hero").SendMessage("reloadUnit2");
		A.RR.B("04_Team/99_Popup/Popup_Hero/09_EquipLayer").SendMessage("reloadEquip");
		A.RR.B("Camera/04_Team/01_List/00_Unit_All_New").GetComponent<AllUnitListController>().setUnitEquipInfoUpdate();
	}
	/// <summary>
	/// Activates the equip-info popup and passes it whichever of the item or accessory is stored;
	/// with neither, the popup opens without new data.
	/// </summary>
	public void showEquipInfo()
	{
		GameObject gameObject = A.RR.B("Popup_Hero/09_EquipLayer/Popup_EquipInfo");
		gameObject.SetActive(true);
		if (this.user_item != null)
		{
			gameObject.GetComponent<UnitTargetEquipInfoController>().setUserItem(this.user_item);
		}
		if (this.user_acc != null)
		{
			gameObject.GetComponent<UnitTargetEquipInfoController>().setUserAcc(this.user_acc);
		}
	}
	public void closeEquipInfo()
	{
		GameObject gameObject = A.RR.B("Popup_Hero/09_EquipLayer/Popup_EquipInfo");
		gameObject.SetActive(false);
	}
	/// <summary>
	/// Level-up takes precedence: if the stored object is below its max level, the level-up popup
	/// opens; otherwise the upgrade popup opens. For example, an item at level 5 of 10 gets
	/// showItemLevelUp, and one at 10 of 10 gets showItemUpgrade.
	/// </summary>
	public void equipUpgrade()
	{
		bool canLevelUp = (this.user_item != null && this.user_item.ITEM.MAX_LEVEL > this.user_item.LEVEL)
			|| (this.user_acc != null && this.user_acc.ACCESSORY.MAX_LEVEL > this.user_acc.LEVEL);
		if (canLevelUp)
		{
			if (this.user_item != null)
			{
				this.showItemLevelUp();
			}
			if (this.user_acc != null)
			{
				this.showAccLevelUp();
			}
			return;
		}
		if (this.user_item != null)
		{
			this.showItemUpgrade();
		}
		if (this.user_acc != null)
		{
			this.showAccUpgrade();
		}
	}
	/// <summary>
	/// Each of these four helpers asks MainViewController on the 00_Common object to create a popup
	/// with PopupParent, then hands the stored object to that popup's controller.
	/// </summary>
	private void showItemUpgrade()
	{
		GameObject gameObject = GameObject.Find("00_Common").GetComponent<MainViewController>().showEquipUpgrade(this.PopupParent);
		gameObject.GetComponent<EquipUpgradeController>().setUpgradeSrcItem(this.user_item);
	}
	private void showAccUpgrade()
	{
		GameObject gameObject = GameObject.Find("00_Common").GetComponent<MainViewController>().showEquipUpgrade(this.PopupParent);
		gameObject.GetComponent<EquipUpgradeController>().setUpgradeSrcAccessory(this.user_acc);
	}
	private void showItemLevelUp()
	{
		GameObject gameObject = GameObject.Find("00_Common").GetComponent<MainViewController>().showEquipLevelUp(this.PopupParent);
		gameObject.GetComponent<UnitEquipLevelUpController>().setUserItem(this.user_item);
	}
	private void showAccLevelUp()
	{
		GameObject gameObject = GameObject.Find("00_Common").GetComponent<MainViewController>().showEquipLevelUp(this.PopupParent);
		gameObject.GetComponent<UnitEquipLevelUpController>().setUserAccessory(this.user_acc);
	}
	/// <summary>
	/// Resets the row counter and removes the grid's existing rows before a rebuild.
	/// </summary>
	private void clearGrid(UIGrid grid)
	{
		this.idx = 0;
		ZH.NGUITools.DestroyChildren(grid);
	}
	/// <summary>
	/// An accessory gets a single row holding STAT_VALUE, placed at idx 0 because clearGrid runs
	/// first.
	/// </summary>
	private void setAccOptions(A.UserAccessory ua)
	{
		this.clearGrid(this.StatGrid);
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.AccStatPrefab);
		gameObject.transform.FindChild("Label").GetComponent<UILabel>().text = ua.STAT_VALUE;
		gameObject.transform.parent = this.StatGrid.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.transform.localPosition = new Vector3(0f, (float)(-(float)this.idx) * this.StatGrid.cellHeight, -10f);
		gameObject.name = "STAT1_OPTION_" + ((this.idx >= 0) ? string.Empty + this.idx : "0" + this.idx);
		this.idx++;
	}
	/// <summary>
	/// Draws the four base stats, then each secondary stat with its name, skipping values of zero
	/// or less; Reposition then lays out whichever rows were drawn.
	/// </summary>
	private void setItemOptions(UserItem ui)
	{
		this.clearGrid(this.StatGrid);
		this.drawStat1(ui.STRENGTH, Localizer.Translate("힘"));
		this.drawStat1(ui.STAMINA, Localizer.Translate("체력"));
		this.drawStat1(ui.INTELLIGENCE, Localizer.Translate("지능"));
		this.drawStat1(ui.AGILITY, Localizer.Translate("민첩"));
		// The first lambda reads the value and the second reads its display name, both from
		// this.user_item.
		this.drawStat2((UserItem item) => item.S_HP, (UserItem item) => item.NM_HP);
		this.drawStat2((UserItem item) => item.S_PATT, (UserItem item) => item.NM_PATT);
		this.drawStat2((UserItem item) => item.S_MATT, (UserItem item) => item.NM_MATT);
		this.drawStat2((UserItem item) => item.S_PDEF, (UserItem item) => item.NM_PDEF);
		this.drawStat2((UserItem item) => item.S_MDEF, (UserItem item) => item.NM_MDEF);
		this.drawStat2((UserItem item) => item.S_HEAL_POWER, (UserItem item) => item.NM_HEAL_POWER);
		this.drawStat2((UserItem item) => item.S_CRI_POWER, (UserItem item) => item.NM_CRI_POWER);
		this.drawStat2((UserItem item) => item.S_ATT_SPEED, (UserItem item) => item.NM_ATT_SPEED);
		this.drawStat2((UserItem item) => item.S_HITRATE_POWER, (UserItem item) => item.NM_HITRATE_POWER);
		this.drawStat2((UserItem item) => item.S_DODGE_POWER, (UserItem item) => item.NM_DODGE_POWER);
		this.drawStat2((UserItem item) => item.S_P_PENETRATION, (UserItem item) => item.NM_P_PENETRATION);
		this.drawStat2((UserItem item) => item.S_M_PENETRATION, (UserItem item) => item.NM_M_PENETRATION);
		this.drawStat2((UserItem item) => item.S_DAMAGE_REDUCE_POWER, (UserItem item) => item.NM_DAMAGE_REDUCE_POWER);
		this.drawStat2((UserItem item) => item.S_SKILL_ATTACK_SPEED, (UserItem item) => item.NM_SKILL_ATTACK_SPEED);
		this.drawStat2((UserItem item) => item.S_REGISTCC, (UserItem item) => item.NM_REGISTCC);
		this.drawStat2((UserItem item) => item.S_REGISTDISEASE, (UserItem item) => item.NM_REGISTDISEASE);
		this.StatGrid.Reposition();
	}
	/// <summary>
	/// Compares the current values in user_item with those of ui for the four base stats. These
	/// rows are always drawn, even at zero, while the secondary stats still show only user_item's
	/// values.
	/// </summary>
	private void setUpdateItemOptions(UserItem ui)
	{
		this.clearGrid(this.StatGrid);
		this.drawUpdateStat1(this.user_item.STRENGTH, Localizer.Translate("힘"), ui.STRENGTH);
		this.drawUpdateStat1(this.user_item.STAMINA, Localizer.Translate("체력"), ui.STAMINA);
		this.drawUpdateStat1(this.user_item.INTELLIGENCE, Localizer.Translate("지능"), ui.INTELLIGENCE);
		this.drawUpdateStat1(this.user_item.AGILITY, Localizer.Translate("민첩"), ui.AGILITY);
		this.drawStat2((UserItem item) => item.S_HP, (UserItem item) => item.NM_HP);
		this.drawStat2((UserItem item) => item.S_PATT, (UserItem item) => item.NM_PATT);
		this.drawStat2((UserItem item) => item.S_MATT, (UserItem item) => item.NM_MATT);
		this.drawStat2((UserItem item) => item.S_PDEF, (UserItem item) => item.NM_PDEF);
		this.drawStat2((UserItem item) => item.S_MDEF, (UserItem item) => item.NM_MDEF);
		this.drawStat2((UserItem item) => item.S_HEAL_POWER, (UserItem item) => item.NM_HEAL_POWER);
		this.drawStat2((UserItem item) => item.S_CRI_POWER, (UserItem item) => item.NM_CRI_POWER);
		this.drawStat2((UserItem item) => item.S_ATT_SPEED, (UserItem item) => item.NM_ATT_SPEED);
		this.drawStat2((UserItem item) => item.S_HITRATE_POWER, (UserItem item) => item.NM_HITRATE_POWER);
		this.drawStat2((UserItem item) => item.S_DODGE_POWER, (UserItem item) => item.NM_DODGE_POWER);
		this.drawStat2((UserItem item) => item.S_P_PENETRATION, (UserItem item) => item.NM_P_PENETRATION);
		this.drawStat2((UserItem item) => item.S_M_PENETRATION, (UserItem item) => item.NM_M_PENETRATION);
		this.drawStat2((UserItem item) => item.S_DAMAGE_REDUCE_POWER, (UserItem item) => item.NM_DAMAGE_REDUCE_POWER);
		this.drawStat2((UserItem item) => item.S_SKILL_ATTACK_SPEED, (UserItem item) => item.NM_SKILL_ATTACK_SPEED);
		this.drawStat2((UserItem item) => item.S_REGISTCC, (UserItem item) => item.NM_REGISTCC);
		this.drawStat2((UserItem item) => item.S_REGISTDISEASE, (UserItem item) => item.NM_REGISTDISEASE);
		this.StatGrid.Reposition();
		// Runs after Reposition, so the draggable panel is reset once the rows are laid out.
		Util.GameExtensions.ResetDraggablePanel(this.StatGrid);
	}
	/// <summary>
	/// Adds one labelled row for a base stat, or nothing when the stat is zero or negative.
	/// </summary>
	public void drawStat1(int stat, string label)
	{
		if (stat <= 0)
		{
			return;
		}
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.ItemStatPrefab);
		gameObject.transform.FindChild("Label").GetComponent<UILabel>().text = label;
		gameObject.transform.FindChild("Label_Stat").GetComponent<UILabel>().text = stat.ToString();
		gameObject.transform.parent = this.StatGrid.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		// With idx 2 and a cellHeight of 40, the row sits at y = -80 and the name becomes
		// STAT1_OPTION_2, since idx never drops below 0 here.
		gameObject.transform.localPosition = new Vector3(0f, (float)(-(float)this.idx) * this.StatGrid.cellHeight, -10f);
		gameObject.name = "STAT1_OPTION_" + ((this.idx >= 0) ? string.Empty + this.idx : "0" + this.idx);
		this.idx++;
	}
	/// <summary>
	/// Shows the current value followed by the gain wrapped in NGUI color markup; stat 10 and add
	/// 15 give "10 [00b4ff]+5[-]".
	/// </summary>
	public void drawUpdateStat1(int stat, string label, int add)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.ItemStatPrefab);
		gameObject.transform.FindChild("Label").GetComponent<UILabel>().text = label;
		gameObject.transform.FindChild("Label_Stat").GetComponent<UILabel>().text = string.Concat(new object[]
		{
			stat,
			" [00b4ff]+",
			add - stat,
			"[-]"
		});
		gameObject.transform.parent = this.StatGrid.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.transform.localPosition = new Vector3(0f, (float)(-(float)this.idx) * this.StatGrid.cellHeight, -10f);
		gameObject.name = "STAT1_OPTION_" + ((this.idx >= 0) ? string.Empty + this.idx : "0" + this.idx);
		this.idx++;
	}
	/// <summary>
	/// Requires user_item to be set, since both getters are applied to it; for a drawn row, the
	/// value getter runs twice.
	/// </summary>
	public void drawStat2(Func<UserItem, int> t, Func<UserItem, string> t2)
	{
		if (t(this.user_item) <= 0)
		{
			return;
		}
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.ItemStatPrefab);
		gameObject.transform.FindChild("Label").GetComponent<UILabel>().text = t2(this.user_item);
		gameObject.transform.FindChild("Label_Stat").GetComponent<UILabel>().text = t(this.user_item).ToString();
		gameObject.transform.parent = this.StatGrid.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.transform.localPosition = new Vector3(0f, (float)(-(float)this.idx) * this.StatGrid.cellHeight, -10f);
		// Uses the STAT2_OPTION_ prefix, where base-stat rows use STAT1_OPTION_.
		gameObject.name = "STAT2_OPTION_" + ((this.idx >= 0) ? string.Empty + this.idx : "0" + this.idx);
		this.idx++;
	}
}
