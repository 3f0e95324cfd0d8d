using UnityEngine;

public class EssenceSimpleController : MonoBehaviour {

	public GameObject IconLayer;
	
	private ESSENCE essence;
	private Item item;
	private ACCESSORY acc;

	public EssenceSimpleController(){}

	public void setEssenceInfo(int essence_idx)
	{
		essence = MainDataManager.instance.get_essence_info_by_id( essence_idx );
		
		this.gameObject.SetActive(true);

		GameLog.Print("Essence_" + essence.ICON);
		IconLayer.GetComponent<UISprite>().spriteName = essence.get_SPRITE_NAME();

	}
	
	public void setItemInfo(int item_idx)
	{
		item = MainDataManager.instance.get_item_info_by_id( item_idx );
		this.gameObject.SetActive(true);

		IconLayer.GetComponent<UISprite>().spriteName = item.get_SPRITE_NAME();
	}
	
	public void setAccessoryInfo(int acc_idx)
	{
		acc = MainDataManager.instance.get_accessory_info_by_id( acc_idx );
		this.gameObject.SetActive(true);

		IconLayer.GetComponent<UISprite>().spriteName = acc.get_ICON_SPRITE();
	}

	public void showEssenceInfo()
	{
		if(essence != null)
		{
			MainViewController.RewardInfo(new REWARD(){ REWARD_TYPE = "ESSENCE", REWARD_VALUE = essence.ESSENCE_IDX });
		}

		if(item != null)
		{
			MainViewController.RewardInfo(new REWARD(){ REWARD_TYPE = "ITEM", REWARD_VALUE = item.ITEM_IDX });
		}

		if(acc != null)
		{
			MainViewController.RewardInfo(new REWARD(){ REWARD_TYPE = "ACCESSORY", REWARD_VALUE = acc.ACCESSORY_IDX });
		}
		
	}

}
