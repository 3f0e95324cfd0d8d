using UnityEngine;
using A;

public class DropTargetInfoController : MonoBehaviour {
	public UISprite EssenceSprite;
	public UISprite HeroSprite;
	public UISprite ItemSprite;
	
	public UILabel CountLabel;
	
	private DROP_TABLE dt = null;

	void Start () {
		MainDataManager.instance.AddEventHandler(MainDataEvent.DAILY_SET_FINISH, this.gameObject, new MEB.YBB(on_change_target));
		
		MainDataManager.instance.AddEventHandler(ItemDataEvent.ITEM_UPDATE, this.gameObject, new ItemDataManager._updateHandler(on_change_target));
		MainDataManager.instance.AddEventHandler(ItemDataEvent.ESSENCE_UPDATE, this.gameObject, new ItemDataManager._updateHandler(on_change_target));
		MainDataManager.instance.AddEventHandler(ItemDataEvent.HERO_UPDATE, this.gameObject, new ItemDataManager._updateHandler(on_change_target));
	}
	
	private void on_change_target()
	{
		if(dt == null)
		{
			return;
		}

		on_change_target(dt);
	}
	
	public void on_change_target(DROP_TABLE dt)
	{
		this.dt = dt;
		
		if(dt.TYPE == "ESSENCE")
		{
			showEssenceInfo(dt);
		}
		else if(dt.TYPE == "HERO")
		{
			showHeroInfo(dt);
		}
		else if(dt.TYPE == "ITEM")
		{
			showItemInfo(dt);
		}
		else if(dt.TYPE == "ACCESSORY")
		{
			showAccessoryInfo(dt);
		}
	}
	
	private void showEssenceInfo(DROP_TABLE dt)
	{
		HeroSprite.gameObject.SetActive(false);
		ItemSprite.gameObject.SetActive(false);
		EssenceSprite.gameObject.SetActive(true);
		
		ESSENCE essence = MainDataManager.instance.get_essence_info_by_id(dt.IDX);
		
		EssenceSprite.spriteName = essence.get_SPRITE_NAME();
		int userHaveCount = MainDataManager.instance.get_user_essence(dt.IDX).CNT;
		
		CountLabel.text = MR.B("보유") + " : " + userHaveCount;
	}

	private void showHeroInfo(DROP_TABLE dt)
	{
		HeroSprite.gameObject.SetActive(true);
		ItemSprite.gameObject.SetActive(false);
		EssenceSprite.gameObject.SetActive(false);
		
		KNB hero = MainDataManager.instance.get_hero_info_by_id(dt.IDX);
			
		HeroSprite.spriteName = hero.get_SPRITE_NAME();
		
		int userHaveCount = MainDataManager.instance.get_user_hero(dt.IDX);
			
		CountLabel.text = MR.B("보유") + " : " + userHaveCount;
	}

	private void showItemInfo(DROP_TABLE dt)
	{
		EssenceSprite.gameObject.SetActive(false);
		HeroSprite.gameObject.SetActive(false);
		ItemSprite.gameObject.SetActive(true);
		
		Item item = MainDataManager.instance.get_item_info_by_id(dt.IDX);
		
		ItemSprite.spriteName = item.get_SPRITE_NAME();
		
		int userHaveCount = MainDataManager.instance.get_user_item(dt.IDX);
		
		CountLabel.text = MR.B("보유") + " : " + userHaveCount;
	}

	private void showAccessoryInfo(DROP_TABLE dt)
	{
		EssenceSprite.gameObject.SetActive(false);
		HeroSprite.gameObject.SetActive(false);
		ItemSprite.gameObject.SetActive(true);
		
		ACCESSORY item = MainDataManager.instance.get_accessory_info_by_id(dt.IDX);
		
		ItemSprite.spriteName = item.get_ICON_SPRITE();
		
		int userHaveCount = MainDataManager.instance.get_user_accessory(dt.IDX);
		
		CountLabel.text = MR.B("보유") + " : " + userHaveCount;
	}
}
