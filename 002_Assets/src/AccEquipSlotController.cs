/*
 * Draws a full accessory slot for a unit. Units whose HERO.RARE is 0 get a lock. Other units get
 * the ITEM_5 accessory icon, rank and grade sliders, an optional level label and a status badge.
 * setIconStatus runs after showInfoUserItem has cached userAccessory. It shows a green plus when
 * the data manager's D returns a positive count, or a yellow up arrow when the accessory can still
 * be levelled or has recipe entries. Several widgets are null-checked and skipped when unassigned.
 */
using System.Collections.Generic;
using UnityEngine;

public class AccEquipSlotController : MonoBehaviour
{

	public int slotIndex = 0;
	public UISprite BGIconSprite = null;
	public UISprite IconSprite = null;
	public UISprite IconStatusSprite = null;
	public UISlider RankSlider = null;
	public UISlider MaxRankSlider = null;
	public GameObject PointerLayer;
	public UILabel LevelLabel = null;
	private UnitInfo unit = null;
	private A.UserAccessory userAccessory = null;

	public void setUserAccessory(UnitInfo unit)
	{
		this.unit = unit;
		if (unit.HERO.RARE == 0)
		{
			this.setLock();
			return;
		}
		showInfoUserItem();
	}

	public void setLock()
	{
		this.BGIconSprite.gameObject.SetActive(false);
		this.IconSprite.gameObject.SetActive(true);
		this.IconSprite.spriteName = "Icon_lock_fixed";
		this.RankSlider.gameObject.SetActive(false);
		this.IconStatusSprite.gameObject.SetActive(false);
	}

	public void setPointer(bool show)
	{
		this.PointerLayer.SetActive(show);
	}

	private void showInfoUserItem()
	{
		if (this.BGIconSprite != null)
		{
			this.BGIconSprite.gameObject.SetActive(true);
		}
		if (this.MaxRankSlider != null)
		{
			// Rank 3 gives 3/7, about 0.43, and rank 7 fills the slider; the float cast keeps the
			// division from truncating to 0.
			this.MaxRankSlider.sliderValue = (float)this.unit.RANK / 7f;
		}
		if (this.LevelLabel != null)
		{
			this.LevelLabel.gameObject.SetActive(false);
		}
		this.userAccessory = this.unit.ITEM_5;
		if (this.userAccessory != null && this.userAccessory.USER_ACCESSORY_SEQ > 0L)
		{
			this.IconSprite.gameObject.SetActive(true);
			this.IconSprite.spriteName = this.userAccessory.SPRITE_NAME;
			if (this.RankSlider != null)
			{
				this.RankSlider.gameObject.SetActive(true);
				this.RankSlider.sliderValue = (float)this.userAccessory.GRADE / 7f;
			}
			if (this.LevelLabel != null)
			{
				// The label is visible only while the global EquipLVDisplay flag is on, though its
				// text is set either way.
				this.LevelLabel.gameObject.SetActive(true && MainDataManager.EquipLVDisplay);
				this.LevelLabel.text = this.userAccessory.LEVEL.ToString();
			}
		}
		else
		{
			this.IconSprite.gameObject.SetActive(false);
			this.RankSlider.gameObject.SetActive(false);
		}
		setIconStatus();
	}

	private void setIconStatus()
	{
		if (this.IconStatusSprite == null)
		{
			return;
		}
		// Hidden first, so any branch that finds nothing to flag leaves the badge off; an
		// accessory whose GRADE is above RANK, or equal to it at MAX_LEVEL, ends with no badge.
		this.IconStatusSprite.gameObject.SetActive(false);
		if (this.userAccessory == null)
		{
			int num = MainDataManager.getDataManager().D(this.slotIndex, this.unit);
			if (num > 0)
			{
				this.IconStatusSprite.gameObject.SetActive(true);
				this.IconStatusSprite.spriteName = "SlotIcon_Plus_Green";
			}
		}
		else if (this.userAccessory.GRADE < this.unit.RANK)
		{
			int num2 = MainDataManager.getDataManager().D(this.slotIndex, this.unit);
			if (num2 > 0)
			{
				this.IconStatusSprite.spriteName = "SlotIcon_Plus_Green";
				this.IconStatusSprite.gameObject.SetActive(true);
			}
			else
			{
				List<A.RecipeInfo> list = MainDataManager.GetStageManager().B("ACCESSORY", this.userAccessory.ACCESSORY_IDX);
				// When GRADE is below RANK and there is no positive count, the yellow arrow shows
				// if the level is under MAX_LEVEL or if the stage manager's B returns at least one
				// entry for this accessory index.
				if (this.userAccessory.LEVEL < this.userAccessory.ACCESSORY.MAX_LEVEL || list.Count > 0)
				{
					this.IconStatusSprite.spriteName = "SlotIcon_Up_Yellow";
					this.IconStatusSprite.gameObject.SetActive(true);
				}
			}
		}
		else if (this.userAccessory.GRADE == this.unit.RANK && this.userAccessory.LEVEL < this.userAccessory.ACCESSORY.MAX_LEVEL)
		{
			this.IconStatusSprite.spriteName = "SlotIcon_Up_Yellow";
			this.IconStatusSprite.gameObject.SetActive(true);
		}
	}

	private void showUnitEquip()
	{
		// Units with HERO.RARE 0 get the localized toast and no popup; other units go to the
		// UnitInfoController found at a fixed scene path.
		if (this.unit.HERO.RARE == 0)
		{
			MainViewController.ToastAlert(A.MR.B("몬스터는 장신구를 착용할 수 없습니다."));
			return;
		}
		GameObject.Find("Camera/04_Team/99_Popup/Popup_Hero").GetComponent<UnitInfoController>().setUserAccessory();
	}

	private void showFriendUnitEquip()
	{
		if (this.unit.ITEM_5 == null)
		{
			return;
		}
		GameObject.Find("98_Popup/Popup_Equip").GetComponent<FriendUnitEquipInfoController>().setUserAccessory(this.unit);
	}

	public void hideIcon()
	{
		this.IconStatusSprite.gameObject.SetActive(false);
	}
}
