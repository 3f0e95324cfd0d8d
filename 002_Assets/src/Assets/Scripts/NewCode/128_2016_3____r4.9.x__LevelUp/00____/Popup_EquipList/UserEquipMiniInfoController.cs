/*
 * Shows one piece of equipment, an item or an accessory, as a small list cell and passes taps on
 * it to other panels. The static showUserEquips fills a grid with one cell per entry by calling
 * setUserEquip. That method passes the held item or accessory to setUserItem or setUserAccessory,
 * which fill the sprites and labels and build four sortable object names, one of which becomes the
 * GameObject name. The remaining methods read the stored user_item or user_acc and forward it, so
 * one of them must be set first.
 */
using A;
using System.Text;
using UnityEngine;
using GameCore;
using Util;

public class UserEquipMiniInfoController : MonoBehaviour
{

	public GameObject HeroLayer;

	public GameObject LVLayer;

	public UISprite HeroHeadSprite;

	public UISprite EquipIconSprite;

	public UILabel EquipLevelLabel;

	public UISlider RankSlider;

	public UILabel NameLabel;

	public GameObject AddLayer;

	public GameObject SelectedLayer;

	private UserItem user_item;

	private UserEquip user_equip;

	private string[] item_names;

	private UserAccessory user_acc;

	private string[] acc_names;

	private bool show;

	// 고른 장비들을 격자에 다시 그린다: 하나에 prefab 의 복사본 하나 (재료 장비, 팔 장비를 고르는 목록)
	public static void showUserEquips(UIGrid grid, GameObject prefab, System.Collections.Generic.List<UserEquip> equips)
	{
		// Old cells are destroyed first so a redraw does not stack on the previous list.
		// Reposition runs once, after every cell has been parented.
		GameExtensions.DestroyChildren(grid);
		foreach (UserEquip ue in equips)
		{
			GameObject newobj = (GameObject)Instantiate(prefab);
			newobj.transform.parent = grid.transform;
			newobj.transform.localScale = new Vector3(1, 1, 1);
			newobj.GetComponent<UserEquipMiniInfoController>().setUserEquip(ue);
		}
		grid.Reposition();
	}

	public void setUserEquip(UserEquip user_equip)
	{
		this.user_equip = user_equip;
		// Both branches can run. If an equip holds an item and an accessory, the accessory call
		// runs last and its sprites, labels and name overwrite the item's.
		if (user_equip.user_item != null)
		{
			this.setUserItem(user_equip.user_item, true);
		}
		if (user_equip.user_acc != null)
		{
			this.setUserAccessory(user_equip.user_acc, true);
		}
	}

	public void setUserItem(UserItem item, bool equip_first = true)
	{
		this.user_item = item;
		UnitInfo unitInfo = MainDataManager.GetBattleManager().glv(item.OWNER_UNIT_SEQ);
		// The hero head shows only when the UnitInfo returned for the owner has a positive
		// UNIT_SEQ; otherwise HeroLayer is hidden.
		if (unitInfo != null && unitInfo.UNIT_SEQ > 0L)
		{
			this.HeroLayer.SetActive(true);
			this.HeroHeadSprite.spriteName = unitInfo.SPRITE_NAME;
		}
		else
		{
			this.HeroLayer.SetActive(false);
		}
		this.EquipIconSprite.spriteName = item.SPRITE_NAME;
		this.EquipLevelLabel.text = item.LEVEL.ToString();
		this.LVLayer.SetActive(MainDataManager.EquipLVDisplay);
		// Rank is scaled against 7, so RANK 7 fills the slider and RANK 3 gives about 0.43.
		this.RankSlider.sliderValue = (float)item.RANK / 7f;
		if (this.NameLabel != null)
		{
			this.NameLabel.text = item.NAME.ToString();
		}
		this.setNames(equip_first);
		// Sort key 0 is the default name; setName switches among the four keys.
		base.gameObject.name = this.item_names[0];
		this.setSelected(false);
	}

	public void setSelected(bool sel)
	{
		if (this.SelectedLayer != null)
		{
			this.SelectedLayer.SetActive(sel);
		}
	}

	public void setAddable(bool add)
	{
		if (this.AddLayer != null)
		{
			this.AddLayer.SetActive(add);
		}
	}

	public UserItem getUserItem()
	{
		return this.user_item;
	}

	/// <summary>
	/// Builds a new UserEquip rather than returning the stored one. It prefers the item over the
	/// accessory and returns null when neither was set.
	/// </summary>
	public UserEquip getUserEquip()
	{
		UserEquip result = null;
		if (this.user_item != null)
		{
			return new UserEquip(this.user_item);
		}
		if (this.user_acc != null)
		{
			return new UserEquip(this.user_acc);
		}
		return result;
	}

	/// <summary>
	/// The names sort correctly as strings because every number is padded to four digits. Rank and
	/// level are subtracted from 10 and 1000 so that higher values come first. For an equipped item
	/// with RANK 3 and LEVEL 25, and equip_first true, key 0 starts RANK_0007_0_0975. The equipped
	/// flag is 0 for equipped gear when equip_first is true and 1 otherwise, so it decides which
	/// group leads. The trailing ITEM_IDX and USER_ITEM_SEQ separate items of equal rank and level.
	/// </summary>
	private void setNames(bool equip_first = true)
	{
		string text = PlayerPrefsUtil.GetString("GuideNameFormat_ITEM", null, false, false);
		// The ordinary keys are used unless a TutorialManager object exists and a
		// GuideNameFormat_ITEM preference is stored.
		if (GameObject.Find("TutorialManager") == null || string.IsNullOrEmpty(text))
		{
			string str = (!equip_first) ? (this.user_item.EQUIPED ? "1" : "0") : (this.user_item.EQUIPED ? "0" : "1");
			string text2 = (10 - this.user_item.RANK).ToString("0000");
			string text3 = this.user_item.RANK.ToString("0000");
			string text4 = (1000 - this.user_item.LEVEL).ToString("0000");
			string text5 = this.user_item.LEVEL.ToString("0000");
			string str2 = "_" + this.user_item.ITEM_IDX.ToString("0000") + "_" + this.user_item.USER_ITEM_SEQ;
			this.item_names = new string[]
			{
				"RANK_" + text2 + "_" + str + "_" + text4 + str2,
				"RANK_" + text3 + "_" + str + "_" + text4 + str2,
				"LV_" + text4 + "_" + text2 + "_" + str + str2,
				"LV_" + text5 + "_" + text2 + "_" + str + str2
			};
		}
		else
		{
			// In the guide case all four keys are one string, built from the '|'-separated tokens
			// in order. An ITEM_IDX_FOR_ token adds 0 when its number equals this ITEM_IDX and 1
			// otherwise, so the matching item sorts first. For example, ITEM_IDX_FOR_12|ITEM_IDX
			// with ITEM_IDX 12 gives ITEM_0_0012_0012.
			StringBuilder stringBuilder = new StringBuilder("ITEM");
			string[] array = text.Split(new char[]
			{
				'|'
			});
			for (int i = 0; i < array.Length; i++)
			{
				string text6 = array[i];
				if (text6.StartsWith("ITEM_IDX_FOR_"))
				{
					string text7 = text6.Replace("ITEM_IDX_FOR_", string.Empty);
					stringBuilder.AppendFormat("_{0}_{1}", (!(this.user_item.ITEM_IDX.ToString() == text7)) ? "1" : "0", this.user_item.ITEM_IDX.ToString("0000"));
				}
				else if (text6 == "ITEM_IDX")
				{
					stringBuilder.AppendFormat("_{0}", this.user_item.ITEM_IDX.ToString("0000"));
				}
			}
			this.item_names = new string[]
			{
				stringBuilder.ToString(),
				stringBuilder.ToString(),
				stringBuilder.ToString(),
				stringBuilder.ToString()
			};
		}
	}

	public void setUserAccessory(UserAccessory acc, bool equip_first = true)
	{
		this.user_acc = acc;
		UnitInfo unitInfo = MainDataManager.GetBattleManager().glv(acc.OWNER_UNIT_SEQ);
		if (unitInfo != null && unitInfo.UNIT_SEQ > 0L)
		{
			this.HeroLayer.SetActive(true);
			this.HeroHeadSprite.spriteName = unitInfo.SPRITE_NAME;
		}
		else
		{
			this.HeroLayer.SetActive(false);
		}
		this.EquipIconSprite.spriteName = this.user_acc.SPRITE_NAME;
		this.EquipLevelLabel.text = this.user_acc.LEVEL.ToString();
		this.LVLayer.SetActive(MainDataManager.EquipLVDisplay);
		// Accessories use GRADE in place of RANK on the same 7-step scale. Unlike setUserItem,
		// this method leaves the selected mark as it is.
		this.RankSlider.sliderValue = (float)this.user_acc.GRADE / 7f;
		if (this.NameLabel != null)
		{
			this.NameLabel.text = this.user_acc.NAME.ToString();
		}
		this.setAccNames(equip_first);
		base.gameObject.name = this.acc_names[0];
	}

	public UserAccessory getUserAccessory()
	{
		return this.user_acc;
	}

	public void setAccTest()
	{
		GameObject.Find("80_Test").SendMessage("setAcc", this.user_acc.ACCESSORY_IDX);
	}

	/// <summary>
	/// Uses the same four key layouts as setNames, with GRADE, ACCESSORY_IDX and
	/// USER_ACCESSORY_SEQ, and has no guide variant.
	/// </summary>
	private void setAccNames(bool equip_first = true)
	{
		string str = (!equip_first) ? (this.user_acc.EQUIPED ? "1" : "0") : (this.user_acc.EQUIPED ? "0" : "1");
		string text = (10 - this.user_acc.GRADE).ToString("0000");
		string text2 = this.user_acc.GRADE.ToString("0000");
		string text3 = (1000 - this.user_acc.LEVEL).ToString("0000");
		string text4 = this.user_acc.LEVEL.ToString("0000");
		string str2 = string.Concat(new object[]
		{
			"_",
			this.user_acc.ACCESSORY_IDX.ToString("0000"),
			"_",
			this.user_acc.USER_ACCESSORY_SEQ
		});
		this.acc_names = new string[]
		{
			"RANK_" + text + "_" + str + "_" + text3 + str2,
			"RANK_" + text2 + "_" + str + "_" + text3 + str2,
			"LV_" + text3 + "_" + text + "_" + str + str2,
			"LV_" + text4 + "_" + text + "_" + str + str2
		};
	}

	/// <summary>
	/// idx must be 0 to 3. The item keys are used whenever user_item is set.
	/// </summary>
	public void setName(int idx)
	{
		if (this.user_item != null)
		{
			base.gameObject.name = this.item_names[idx];
		}
		else
		{
			base.gameObject.name = this.acc_names[idx];
		}
	}

	private void selectItem()
	{
		if (this.user_item != null)
		{
			RR.B("Camera/04_Team/99_Popup/Popup_Equip").SendMessage("setTargetUserItem", this.user_item);
		}
		if (this.user_acc != null)
		{
			RR.B("Camera/04_Team/99_Popup/Popup_Equip").SendMessage("setTargetUserAcc", this.user_acc);
		}
	}

	private void selectItem2()
	{
		if (this.user_item != null)
		{
			RR.B("06_01_Inventory/Left/Info_Equipment").SendMessage("setUserItem", this.user_item);
		}
		if (this.user_acc != null)
		{
			RR.B("06_01_Inventory/Left/Info_Equipment").SendMessage("setUserAccessory", this.user_acc);
		}
	}

	private void selectItem3()
	{
		if (this.user_item != null)
		{
			RR.B("06_New_Inventory/02_Main/01_Inventory/Info_Equipment").SendMessage("setUserItem", this.user_item);
		}
		if (this.user_acc != null)
		{
			RR.B("06_New_Inventory/02_Main/01_Inventory/Info_Equipment").SendMessage("setUserAccessory", this.user_acc);
		}
	}

	private void selectSrcItem()
	{
		if (this.user_item != null)
		{
			RR.B("06_01_Inventory/Right/Popup_SrcEquip").SendMessage("selectSrcItem", this.user_item.USER_ITEM_SEQ);
		}
		if (this.user_acc != null)
		{
			RR.B("06_01_Inventory/Right/Popup_SrcAcc").SendMessage("selectSrcAcc", this.user_acc.USER_ACCESSORY_SEQ);
		}
	}

	public string getUserEquipKey()
	{
		return this.user_equip.KEY;
	}

	public long getUserItemSeq()
	{
		return this.user_item.USER_ITEM_SEQ;
	}

	public long getUserAccSeq()
	{
		return this.user_acc.USER_ACCESSORY_SEQ;
	}

	public void setChecked(string type, long seq)
	{
		GameLog.Print("setChecked : " + seq);
		// The seq test runs only when the type matches, so an ITEM call needs user_item set and an
		// ACCESSORY call needs user_acc set. This method only checks the UICheckbox and never
		// clears it.
		if (type == "ITEM" && this.user_item.USER_ITEM_SEQ == seq)
		{
			base.gameObject.GetComponent<UICheckbox>().isChecked = true;
		}
		if (type == "ACCESSORY" && this.user_acc.USER_ACCESSORY_SEQ == seq)
		{
			base.gameObject.GetComponent<UICheckbox>().isChecked = true;
		}
	}

	public void equipToUnit()
	{
		// Both requests share num. The item goes to its own SLOT and the accessory always goes to
		// slot 5.
		long num = MainDataManager.GetBattleManager().gll();
		if (this.user_item != null)
		{
			MainDataManager.GetBattleManager().B(this.user_item.USER_ITEM_SEQ, num, this.user_item.SLOT, delegate(VLB ret)
			{
				RR.B("04_Team/99_Popup/Popup_Hero").SendMessage("reloadUnit");
				RR.B("04_Team/99_Popup/Popup_Hero/09_EquipLayer").SendMessage("reloadEquip");
			});
		}
		if (this.user_acc != null)
		{
			MainDataManager.GetBattleManager().C(this.user_acc.USER_ACCESSORY_SEQ, num, 5, delegate(VLB ret)
			{
				RR.B("04_Team/99_Popup/Popup_Hero").SendMessage("reloadUnit");
				RR.B("04_Team/99_Popup/Popup_Hero/09_EquipLayer").SendMessage("reloadEquip");
			});
		}
	}

	public void showEquipInfo()
	{
		this.show = true;
		// The grandparent's y is recorded so the delayed check can tell a tap from a drag. If it
		// moves more than 30 units within 0.3 seconds, say from 100 to 140, no popup opens; a move
		// from 100 to 120 still opens it.
		float y = base.gameObject.transform.parent.parent.localPosition.y;
		GameExtensions.InvokeDelayed(this, delegate
		{
			if (this.show && Mathf.Abs(y - base.gameObject.transform.parent.parent.localPosition.y) <= 30f)
			{
				GameObject gameObject = RR.B("Popup_Hero/09_EquipLayer/Popup_EquipInfo");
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
		}, 0.3f);
	}

	public void closeEquipInfo()
	{
		// Clearing show also stops a pending showEquipInfo call from opening the popup afterwards.
		this.show = false;
		GameObject gameObject = RR.B("Popup_Hero/09_EquipLayer/Popup_EquipInfo");
		gameObject.SetActive(false);
	}

	public void selectedTargetEquip()
	{
		GameObject gameObject = RR.B("Layer_Equiped&Owned/EquipInfo");
		if (this.user_item != null)
		{
			gameObject.GetComponent<UnitTargetEquipInfoController>().setUserItem(this.user_item);
		}
		if (this.user_acc != null)
		{
			gameObject.GetComponent<UnitTargetEquipInfoController>().setUserAcc(this.user_acc);
		}
	}

	public void selectSell()
	{
		GameObject gameObject = RR.B("01_Inventory/Popup/Popup_Sell");
		gameObject.SendMessage("selectUserEquip", this.user_equip);
	}

	public void selectLvSrcSell()
	{
		// The message goes to the fourth ancestor, so the cell must sit exactly that deep under
		// the receiver.
		base.gameObject.transform.parent.parent.parent.parent.SendMessage("selectUserEquip", this.user_equip);
	}
}
