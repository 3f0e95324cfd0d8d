/*
 * Fills a detail panel for one item or accessory and can equip it to a unit. setUserItem and
 * setUserAcc each clear the other field, so AddEquip acts only on the one shown last. Both rebuild
 * ItemOptionGrid through clearOptions, which resets the shared row counter idx. Every row builder
 * reads idx for its position and name, then advances it.
 */
using A;
using System;
using UnityEngine;
using Util;

public class UnitTargetEquipInfoController : MonoBehaviour
{

	public UISprite EquipIconSprite;

	public UILabel EquipNameLabel;

	public UISlider RankSlider;

	public UILabel EquipLevelLabel;

	public UILabel EquipExpPercLabel;

	public UISlider EquipExpSlider;

	public GameObject OwnHeroLayer;

	public UISprite OwnHeroSprite;

	public UISprite OwnHeroFrameSprite;

	public UIGrid ItemOptionGrid;

	public GameObject ItemOptionPrefab;

	public GameObject AccOptionPrefab;

	private UserItem user_item;

	private int idx;

	private UserAccessory user_acc;

	public void setUserItem(UserItem user_item)
	{
		this.user_acc = null;
		this.user_item = user_item;
		this.EquipIconSprite.spriteName = this.iconName(user_item.ICON);
		this.EquipNameLabel.text = user_item.NAME;
		this.RankSlider.sliderValue = (float)user_item.RANK / 7f;
		this.EquipLevelLabel.text = "LV " + user_item.LEVEL;
		this.EquipExpPercLabel.text = user_item.ITEM_EXP_PERC + "%";
		// ITEM_EXP_PERC is shown with a % sign and divided by 100 for the slider, so 45 gives
		// 0.45.
		this.EquipExpSlider.sliderValue = (float)user_item.ITEM_EXP_PERC / 100f;
		UnitInfo unitInfo = MainDataManager.GetBattleManager().glv(user_item.OWNER_UNIT_SEQ);
		if (unitInfo != null && unitInfo.UNIT_SEQ > 0L)
		{
			this.OwnHeroLayer.SetActive(true);
			this.OwnHeroSprite.spriteName = unitInfo.SPRITE_NAME;
			SR.C(this.OwnHeroFrameSprite, unitInfo);
		}
		else
		{
			this.OwnHeroLayer.SetActive(false);
		}
		this.setItemOptions();
	}

	/// <summary>
	/// Left-pads with zeros and keeps the last four characters, so ICON 7 gives 0007 and 12345
	/// gives 2345.
	/// </summary>
	private string iconName(string icon)
	{
		string text = "0000" + icon;
		return text.Substring(text.Length - 4);
	}

	/// <summary>
	/// Four base stats come first, then the paired stats, and the on-screen row order follows this
	/// call order. Any stat with a value of zero or less gets no row. Reposition is delayed by 0.2
	/// seconds, until after the rows are in the grid.
	/// </summary>
	private void setItemOptions()
	{
		this.clearOptions(this.ItemOptionGrid);
		this.drawStat1(this.user_item.STRENGTH, MR.B("힘"));
		this.drawStat1(this.user_item.STAMINA, MR.B("체력"));
		this.drawStat1(this.user_item.INTELLIGENCE, MR.B("지능"));
		this.drawStat1(this.user_item.AGILITY, MR.B("민첩"));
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
		GameExtensions.InvokeDelayed(this, new Action(this.ItemOptionGrid.Reposition), 0.2f);
	}

	/// <summary>
	/// Rows are placed by hand, one cellHeight apart and going down by idx. With cellHeight 40, the
	/// third drawn row (idx 2) sits at y -80.
	/// </summary>
	public void drawStat1(int stat, string label)
	{
		if (stat <= 0)
		{
			return;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(this.ItemOptionPrefab) as GameObject;
		gameObject.transform.FindChild("Label").GetComponent<UILabel>().text = label;
		gameObject.transform.FindChild("Label_Stat").GetComponent<UILabel>().text = stat.ToString();
		gameObject.transform.parent = this.ItemOptionGrid.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.transform.localPosition = new Vector3(0f, 0f - (float)this.idx * this.ItemOptionGrid.cellHeight, -10f);
		gameObject.name = "STAT1_OPTION_" + ((this.idx >= 0) ? (string.Empty + this.idx) : ("0" + this.idx));
		this.idx++;
	}

	/// <summary>
	/// Takes a value getter and a label getter so one method serves every paired stat. The value
	/// getter is called twice, once for the test and once for the text.
	/// </summary>
	public void drawStat2(Func<UserItem, int> t, Func<UserItem, string> t2)
	{
		if (t(this.user_item) <= 0)
		{
			return;
		}
		GameObject gameObject = UnityEngine.Object.Instantiate(this.ItemOptionPrefab) as GameObject;
		gameObject.transform.FindChild("Label").GetComponent<UILabel>().text = t2(this.user_item);
		gameObject.transform.FindChild("Label_Stat").GetComponent<UILabel>().text = t(this.user_item).ToString();
		gameObject.transform.parent = this.ItemOptionGrid.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.transform.localPosition = new Vector3(0f, 0f - (float)this.idx * this.ItemOptionGrid.cellHeight, -10f);
		gameObject.name = "STAT2_OPTION_" + ((this.idx >= 0) ? (string.Empty + this.idx) : ("0" + this.idx));
		this.idx++;
	}

	private void clearOptions(UIGrid grid)
	{
		// idx must reset along with the children, or new rows would start below where the old list
		// ended.
		this.idx = 0;
		GameExtensions.DestroyChildren(grid);
	}

	public void setUserAcc(UserAccessory user_acc)
	{
		this.user_acc = user_acc;
		this.user_item = null;
		this.setEquipAccInfo();
	}

	private void setEquipAccInfo()
	{
		this.EquipIconSprite.spriteName = this.user_acc.SPRITE_NAME;
		this.EquipNameLabel.text = this.user_acc.NAME;
		this.RankSlider.sliderValue = (float)this.user_acc.GRADE / 7f;
		this.EquipLevelLabel.text = "LV " + this.user_acc.LEVEL;
		// Accessories show no experience. The label is blanked and the slider set to 0 so nothing
		// from a previous item remains.
		this.EquipExpPercLabel.text = string.Empty;
		this.EquipExpSlider.sliderValue = 0f;
		UnitInfo unitInfo = MainDataManager.GetBattleManager().glv(this.user_acc.OWNER_UNIT_SEQ);
		if (unitInfo != null && unitInfo.UNIT_SEQ > 0L)
		{
			this.OwnHeroLayer.SetActive(true);
			this.OwnHeroSprite.spriteName = unitInfo.SPRITE_NAME;
		}
		else
		{
			this.OwnHeroLayer.SetActive(false);
		}
		this.setAccOptions();
	}

	/// <summary>
	/// An accessory gets exactly one row, built from AccOptionPrefab, with text derived from
	/// ACCESSORY_IDX and LEVEL.
	/// </summary>
	private void setAccOptions()
	{
		this.clearOptions(this.ItemOptionGrid);
		GameObject gameObject = UnityEngine.Object.Instantiate(this.AccOptionPrefab) as GameObject;
		gameObject.transform.FindChild("Label").GetComponent<UILabel>().text = MainDataManager.GetStageManager().B(this.user_acc.ACCESSORY_IDX, this.user_acc.LEVEL);
		gameObject.transform.parent = this.ItemOptionGrid.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.transform.localPosition = new Vector3(0f, 0f - (float)this.idx * this.ItemOptionGrid.cellHeight, -10f);
		gameObject.name = "STAT1_OPTION_" + ((this.idx >= 0) ? (string.Empty + this.idx) : ("0" + this.idx));
		this.idx++;
	}

	/// <summary>
	/// Only one branch runs, because the setters clear the other field. Accessories always go to
	/// slot 5, and the same slot is passed to reloadUnitWithEquip. After the reloads, the callback
	/// hides the active object named 09_EquipLayer.
	/// </summary>
	public void AddEquip()
	{
		long num = MainDataManager.GetBattleManager().gll();
		if (this.user_item != null)
		{
			MainDataManager.GetBattleManager().B(this.user_item.USER_ITEM_SEQ, num, this.user_item.SLOT, delegate(VLB ret)
			{
				RR.B("04_Team/99_Popup/Popup_Hero").SendMessage("reloadUnitWithEquip", this.user_item.SLOT);
				RR.B("04_Team/99_Popup/Popup_Hero/09_EquipLayer").SendMessage("reloadEquip");
				RR.B("Camera/04_Team/01_List/00_Unit_All_New").GetComponent<AllUnitListController>().setUnitEquipInfoUpdate();
				GameObject.Find("09_EquipLayer").SetActive(false);
			});
		}
		if (this.user_acc != null)
		{
			MainDataManager.GetBattleManager().C(this.user_acc.USER_ACCESSORY_SEQ, num, 5, delegate(VLB ret)
			{
				RR.B("04_Team/99_Popup/Popup_Hero").SendMessage("reloadUnitWithEquip", 5);
				RR.B("04_Team/99_Popup/Popup_Hero/09_EquipLayer").SendMessage("reloadEquip");
				RR.B("Camera/04_Team/01_List/00_Unit_All_New").GetComponent<AllUnitListController>().setUnitEquipInfoUpdate();
				GameObject.Find("09_EquipLayer").SetActive(false);
			});
		}
	}
}
