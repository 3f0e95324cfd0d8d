/*
 * Shows the icon and owned count of one drop target whose TYPE is ESSENCE, HERO, ITEM or
 * ACCESSORY. on_change_target(TMB) stores the target and picks the matching show method. That
 * method activates one of three sprites, takes the sprite name from a stage-manager lookup and
 * reads the owned count from another manager. The parameterless overload is registered in Start
 * for DAILY_SET_FINISH and for item, essence and hero updates. It redraws the stored target, and
 * does nothing until a target has been set.
 */
using UnityEngine;
using A;

public class DropTargetInfoController : MonoBehaviour {
	public UISprite EssenceSprite;
	public UISprite HeroSprite;
	public UISprite ItemSprite;
	
	public UILabel CountLabel;
	
	/// <summary>
	/// Holds the last target passed in, so event callbacks can redraw without receiving a new
	/// argument.
	/// </summary>
	private TMB dt = null;

	void Start () {
		MainDataManager.instance.AddEvent(MainDataEvent.DAILY_SET_FINISH, this.gameObject, new MEB.YBB(on_change_target));
		
		MainDataManager.instance.AddEvent(ItemDataEvent.ITEM_UPDATE, this.gameObject, new ItemDataManager._updateHandler(on_change_target));
		MainDataManager.instance.AddEvent(ItemDataEvent.ESSENCE_UPDATE, this.gameObject, new ItemDataManager._updateHandler(on_change_target));
		MainDataManager.instance.AddEvent(ItemDataEvent.HERO_UPDATE, this.gameObject, new ItemDataManager._updateHandler(on_change_target));
	}
	
	private void on_change_target()
	{
		if(dt == null)
		{
			return;
		}

		on_change_target(dt);
	}
	
	public void on_change_target(TMB dt)
	{
		this.dt = dt;
		
		// TYPE is matched as a string; any other value leaves the sprites and label as they were.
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
	
	private void showEssenceInfo(TMB dt)
	{
		HeroSprite.gameObject.SetActive(false);
		ItemSprite.gameObject.SetActive(false);
		EssenceSprite.gameObject.SetActive(true);
		
		VMB essence = MainDataManager.GetStageManager().ghi(dt.IDX);
		
		EssenceSprite.spriteName = essence.SPRITE_NAME;
		// The essence count comes from goy on the equip-char manager, while the other three types
		// read their counts from the battle manager.
		int userHaveCount = MainDataManager.GetEquipCharManager().goy(dt.IDX).CNT;
		
		CountLabel.text = MR.B("보유") + " : " + userHaveCount;
	}

	private void showHeroInfo(TMB dt)
	{
		HeroSprite.gameObject.SetActive(true);
		ItemSprite.gameObject.SetActive(false);
		EssenceSprite.gameObject.SetActive(false);
		
		UnitInfo hero = MainDataManager.GetStageManager().ggz(dt.IDX);
			
		HeroSprite.spriteName = hero.SPRITE_NAME;
		
		int userHaveCount = MainDataManager.GetBattleManager().H(dt.IDX);
			
		CountLabel.text = MR.B("보유") + " : " + userHaveCount;
	}

	private void showItemInfo(TMB dt)
	{
		EssenceSprite.gameObject.SetActive(false);
		HeroSprite.gameObject.SetActive(false);
		ItemSprite.gameObject.SetActive(true);
		
		Item item = MainDataManager.GetStageManager().ghb(dt.IDX);
		
		ItemSprite.spriteName = item.SPRITE_NAME;
		
		int userHaveCount = MainDataManager.GetBattleManager().gkw(dt.IDX);
		
		CountLabel.text = MR.B("보유") + " : " + userHaveCount;
	}

	private void showAccessoryInfo(TMB dt)
	{
		EssenceSprite.gameObject.SetActive(false);
		HeroSprite.gameObject.SetActive(false);
		// Accessories reuse ItemSprite, so item and accessory targets differ only in sprite name
		// and count source.
		ItemSprite.gameObject.SetActive(true);
		
		BMB item = MainDataManager.GetStageManager().ghg(dt.IDX);
		
		ItemSprite.spriteName = item.SPRITE_NAME;
		
		int userHaveCount = MainDataManager.GetBattleManager().D(dt.IDX);
		
		CountLabel.text = MR.B("보유") + " : " + userHaveCount;
	}
}
