/*
 * Shows a small accessory icon for one unit. setUserAccessory either shows a lock, for units whose
 * HERO.RARE is 0, or reads the unit's ITEM_5 accessory and then picks a status badge. The badge
 * depends on how the accessory GRADE compares with the unit RANK, and on whether the data
 * manager's D, given slotIndex and the unit, returns a positive count. unit and userAccessory stay
 * cached for the later handlers.
 */
using System.Collections.Generic;
using UnityEngine;

public class AccEquipMiniSlotController : MonoBehaviour
{

	public int slotIndex = 0;
	public UISprite IconStatusSprite = null;
	public UISprite IconSprite = null;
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
		this.IconSprite.gameObject.SetActive(false);
		this.IconStatusSprite.gameObject.SetActive(true);
		this.IconStatusSprite.spriteName = "Icon_lock_fixed";
	}

	private void showInfoUserItem()
	{
		this.userAccessory = this.unit.ITEM_5;
		// An accessory counts as equipped only when its USER_ACCESSORY_SEQ is positive; otherwise
		// the item icon is hidden, but userAccessory keeps the object, so setIconStatus can still
		// treat it as non-null.
		if (this.userAccessory != null && this.userAccessory.USER_ACCESSORY_SEQ > 0L)
		{
			this.IconSprite.gameObject.SetActive(true);
			this.IconSprite.spriteName = this.userAccessory.SPRITE_NAME;
		}
		else
		{
			this.IconSprite.gameObject.SetActive(false);
		}
		setIconStatus();
	}

	private void setIconStatus()
	{
		this.IconStatusSprite.gameObject.SetActive(true);
		if (this.userAccessory == null)
		{
			int num = MainDataManager.getDataManager().D(this.slotIndex, this.unit);
			if (num > 0)
			{
				this.IconStatusSprite.spriteName = "SlotIcon_Plus_Green";
			}
			else
			{
				this.IconStatusSprite.spriteName = "Icon_Plus_Mini_Dimed";
			}
		}
		else if (this.userAccessory.GRADE == this.unit.RANK)
		{
			this.IconStatusSprite.gameObject.SetActive(false);
		}
		else
		{
			// When GRADE differs from RANK, a positive count from D swaps the item icon for the
			// green plus; with no count, the yellow up badge shows over the item icon.
			int num2 = MainDataManager.getDataManager().D(this.slotIndex, this.unit);
			if (num2 > 0)
			{
				this.IconStatusSprite.spriteName = "SlotIcon_Plus_Green";
				this.IconSprite.gameObject.SetActive(false);
			}
			else
			{
				this.IconStatusSprite.spriteName = "Icon_Up_Mini_Yellow";
			}
		}
	}

	public string fillZero(string icon)
	{
		// Left-pads to three characters by keeping the last three of the prefixed text: "7" gives
		// "00007" and then "007", while "1234" gives "00001234" and then "234".
		string text = "0000" + icon;
		return text.Substring(text.Length - 3);
	}

	private void changeEuip()
	{
	}

	private void showAcc()
	{
		MainDataManager.getDataManager().ShowAccessoryInfoPopup(this.userAccessory);
	}

	private void checkAccessory(Dictionary<string, bool> chk)
	{
		if (this.userAccessory != null && this.userAccessory.USER_ACCESSORY_SEQ > 0L)
		{
			chk["RESULT"] = true;
			return;
		}
		chk["RESULT"] = false;
	}

	private void checkMonster(Dictionary<string, bool> chk)
	{
		long currentUsingUnitSeq = MainDataManager.getDataManager().gll();
		UnitInfo unitInfo = MainDataManager.getDataManager().glv(currentUsingUnitSeq);
		if (unitInfo.HERO_IDX < 10000)
		{
			chk["RESULT"] = true;
			return;
		}
		chk["RESULT"] = false;
		GameObject.Find("00_Common").GetComponent<MainViewController>().alert(A.MR.B("장신구를 착용할 수 없는 영웅입니다."));
	}
}
