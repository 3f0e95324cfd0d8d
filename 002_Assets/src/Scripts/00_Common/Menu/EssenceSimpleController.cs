/*
 * Shows one icon for an essence, item or accessory looked up by index, and opens its reward info
 * on request. Each set method loads its record into its own field, activates the object and sets
 * the icon sprite. showEssenceInfo calls MainViewController.RewardInfo once for each of the three
 * fields that is non-null. An object set with more than one kind therefore makes more than one
 * call.
 */
using UnityEngine;

public class EssenceSimpleController : MonoBehaviour {

	public GameObject IconLayer;
	
	private A.VMB essence;
	private Item item;
	private A.BMB acc;

	public EssenceSimpleController(){}

	public void setEssenceInfo(int essence_idx)
	{
		essence = MainDataManager.instance.getJobEssenceDB( essence_idx );
		
		this.gameObject.SetActive(true);

		GameLog.Print("Essence_" + essence.ICON);
		IconLayer.GetComponent<UISprite>().spriteName = essence.SPRITE_NAME;

	}
	
	public void setItemInfo(int item_idx)
	{
		item = MainDataManager.instance.getItem( item_idx );
		this.gameObject.SetActive(true);

		IconLayer.GetComponent<UISprite>().spriteName = item.SPRITE_NAME;
	}
	
	public void setAccessoryInfo(int acc_idx)
	{
		acc = MainDataManager.instance.getAccessoryDB( acc_idx );
		this.gameObject.SetActive(true);

		IconLayer.GetComponent<UISprite>().spriteName = acc.SPRITE_NAME;
	}

	public void showEssenceInfo()
	{
		if(essence != null)
		{
			MainViewController.RewardInfo(new A.RewardInfo(){ REWARD_TYPE = "ESSENCE", REWARD_VALUE = essence.ESSENCE_IDX });
		}

		if(item != null)
		{
			MainViewController.RewardInfo(new A.RewardInfo(){ REWARD_TYPE = "ITEM", REWARD_VALUE = item.ITEM_IDX });
		}

		if(acc != null)
		{
			MainViewController.RewardInfo(new A.RewardInfo(){ REWARD_TYPE = "ACCESSORY", REWARD_VALUE = acc.ACCESSORY_IDX });
		}
		
	}

}
