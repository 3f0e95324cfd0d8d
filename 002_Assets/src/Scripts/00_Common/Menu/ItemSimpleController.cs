/*
 * Shows an item icon loaded through itemData.GetItemInfoById, whose callback drawItem stores the
 * item and sets the sprite. showItemInfo passes that stored item to the MainViewController on the
 * 00_Common object.
 */
using UnityEngine;

public class ItemSimpleController : MonoBehaviour {

	public UISprite itemIconSprite;

	private Item item;

	public ItemSimpleController(){}

	public void setItemInfo(int item_idx)
	{
		MainDataManager.instance.itemData.GetItemInfoById(item_idx, new ItemDataManager._getItemHandler(drawItem));
	}
	
	public void drawItem(Item item)
	{
		this.item = item;
		itemIconSprite.spriteName = iconName(item.ICON);
	}
	
	public string iconName(string icon)
	{
		// Left-pads to four characters and keeps the last four: icon 12 gives 0012.
		string num = "0000" + icon;
		return num.Substring(num.Length - 4);
	}
	
	
	public void clear()
	{
		itemIconSprite.spriteName = string.Empty;
	}
	
	public void showItemInfo()
	{
		MainViewController mvc = GameObject.Find("00_Common").GetComponent<MainViewController>();
		mvc.setItem(item);
	}
}
