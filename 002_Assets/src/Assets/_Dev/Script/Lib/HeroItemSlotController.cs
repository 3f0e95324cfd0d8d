/*
 * Shows one equipment slot of a hero. setUserItem stores the item, makes the slot visible, and
 * shows either a lock icon or the item's padded icon and rank. checkEquip reports through the
 * passed dictionary whether a real item sits in the slot.
 */
using A;
using System.Collections.Generic;
using UnityEngine;

public class HeroItemSlotController : MonoBehaviour
{

	// Use this for initialization
	private void OnEnable()
	{
	}

	// Use this for initialization
	private void Start()
	{
	}


	public void setUserItem(UserItem userItem)
	{
		this.userItem = userItem;
		showInfoUserItem();
	}

	public UISprite iconSprite;
	public UISlider rankSlider;
	private UserItem userItem;

	private void showInfoUserItem()
	{
		gameObject.SetActive(true);

		if (userItem == null || userItem.USER_ITEM_SEQ == 0)
		{
			iconSprite.spriteName = "Icon_lock_fixed";
			if(rankSlider != null){
				rankSlider.gameObject.SetActive (false);
			}
		}
		else
		{
			iconSprite.spriteName = fillZero(userItem.ICON);
			if(rankSlider != null){
				rankSlider.gameObject.SetActive (true);
				rankSlider.sliderValue = userItem.RANK / 7.0f ;
			}
		}
	}

	public string fillZero(string icon)
	{
		string tmp = "0000" + icon ;
		// Keeps the last four characters after padding with zeros: "12" gives "0012" and "12345"
		// gives "2345".
		return tmp.Substring(tmp.Length - 4);
	}
	void showEquip()
	{
		MainDataManager.getInventoryProtocol().equipItem(userItem);
	}
	void checkEquip(Dictionary<string, bool> chk)
	{
		if (userItem != null && userItem.USER_ITEM_SEQ > 0)
		{
			chk["RESULT"] = true;
		}
		else
		{
			chk["RESULT"] = false;
		}
	}
}
