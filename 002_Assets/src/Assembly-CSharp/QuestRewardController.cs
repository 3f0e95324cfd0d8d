/*
 * Shows one quest reward in one of four layers chosen by type: hero, item (ITEM, ACCESSORY,
 * ESSENCE), summon, or any other type as a resource icon with an amount. Each call hides every
 * layer first, so only the chosen one stays visible. The three-argument setReward serves reward
 * entries without a title, taking a hero's name from the hero data.
 */
using UnityEngine;

public class QuestRewardController : MonoBehaviour
{
	public GameObject ResourceLayer;

	public UISprite ResourceTypeSprite;

	public UILabel ResourceValueLabel;

	public GameObject HeroLayer;

	public UISprite HeroSprite;

	public UILabel HeroNameLabel;

	public GameObject ItemLayer;

	public UISprite ItemSprite;

	public UILabel ItemNameLabel;

	public GameObject SummonLayer;

	public UISprite SummonSprite;

	public UILabel SummonNameLabel;

	public void setReward(string reward_title, string reward_type, int reward_value, int reward_cnt)
	{
		// Because every layer is hidden first, a NONE or empty type leaves the slot blank.
		this.setHideAll();
		if (!string.IsNullOrEmpty(reward_type))
		{
			if (reward_type != "NONE")
			{
				if (reward_type == "HERO")
				{
					this.setHeroLayer(reward_title, reward_value, reward_cnt);
				}
				else if (reward_type == "ITEM" || reward_type == "ACCESSORY" || reward_type == "ESSENCE")
				{
					this.setItemLayer(reward_title, reward_type, reward_value, reward_cnt);
				}
				else if (reward_type == "SUMMON")
				{
					this.setSummonLayer(reward_title, reward_value, reward_cnt);
				}
				else
				{
					this.setResourceLayer(reward_type, reward_value);
				}
			}
		}
	}

	public void setHideAll()
	{
		// The null checks let prefabs that lack some layers still call this method.
		if (this.ResourceLayer != null)
		{
			this.ResourceLayer.SetActive(false);
		}
		if (this.HeroLayer != null)
		{
			this.HeroLayer.SetActive(false);
		}
		if (this.ItemLayer != null)
		{
			this.ItemLayer.SetActive(false);
		}
		if (this.SummonLayer != null)
		{
			this.SummonLayer.SetActive(false);
		}
	}

	private void setHeroLayer(string title, int hero_idx, int cnt)
	{
		this.HeroLayer.SetActive(true);
		PayService.SaleHeroDB summonShopHero = MainDataManager.instance.getSummonShopHero(hero_idx);
		this.HeroSprite.spriteName = summonShopHero.SMALL_SPRITE_NAME;
		// The label is the title plus the count, so a count of 3 appends " x3".
		this.HeroNameLabel.text = title + " x" + cnt;
	}

	private void setSummonLayer(string title, int reward_value, int cnt)
	{
		this.SummonLayer.SetActive(true);
		if (this.SummonSprite != null)
		{
			// The default is the item shop icon. A summon record of type HERO switches it to the
			// hero icon, and a missing record keeps the default.
			this.SummonSprite.spriteName = "Shop_Item";
			A.SummonInfo summonDB = MainDataManager.instance.getSummonDB(reward_value);
			if (summonDB != null)
			{
				this.SummonSprite.spriteName = ((!(summonDB.TYPE == "HERO")) ? "Shop_Item" : "Shop_Hero");
			}
		}
		this.SummonNameLabel.text = title + " x" + cnt;
	}

	private void setItemLayer(string reward_title, string reward_type, int reward_value, int reward_cnt)
	{
		this.ItemLayer.SetActive(true);
		if (reward_type == "ITEM")
		{
			Item item = MainDataManager.instance.getItem(reward_value);
			this.ItemSprite.spriteName = item.SPRITE_NAME;
			this.ItemNameLabel.text = item.NAME + " x" + reward_cnt;
		}
		else if (reward_type == "ACCESSORY")
		{
			A.BMB accessoryDB = MainDataManager.instance.getAccessoryDB(reward_value);
			this.ItemSprite.spriteName = accessoryDB.D;
			this.ItemNameLabel.text = accessoryDB.NAME + " x" + reward_cnt;
		}
		else if (reward_type == "ESSENCE")
		{
			A.VMB jobEssenceDB = MainDataManager.instance.getJobEssenceDB(reward_value);
			// A missing essence record only logs an error; the sprite and label stay as they were.
			if (jobEssenceDB != null)
			{
				this.ItemSprite.spriteName = jobEssenceDB.B;
				this.ItemNameLabel.text = jobEssenceDB.NAME + " x" + reward_cnt;
			}
			else
			{
				Debug.LogError("NOT EXIST ESSENCE : " + reward_value);
			}
		}
	}

	private void setResourceLayer(string type, int value)
	{
		this.ResourceLayer.SetActive(true);
		// The icon mapping matches the level-up reward view, but the amount has no plus sign, so
		// 1500 shows "1,500" in a culture that uses commas.
		string spriteName = string.Empty;
		if (type == "GOLD")
		{
			spriteName = "Icon_Money_Gold";
		}
		if (type == "TICKET" || type == "TICKET_COUNT")
		{
			spriteName = "Icon_Money_Ticket_Fixed";
		}
		if (type == "L_TICKET" || type == "L_TICKET_COUNT")
		{
			spriteName = "Icon_Money_LeagueTicket";
		}
		if (type == "GEM")
		{
			spriteName = "Icon_Money_Crystal";
		}
		if (type == "BADGE")
		{
			spriteName = "Icon_Money_Badge_Loot";
		}
		if (type == "A_BADGE")
		{
			spriteName = "Icon_Money_Badge";
		}
		if (type == "F_PT")
		{
			spriteName = "Icon_FPT";
		}
		if (type == "A_PT")
		{
			spriteName = "Icon_MPT";
		}
		this.ResourceTypeSprite.spriteName = spriteName;
		// Ticket count types read as a cap raise, so 5 shows "MAX +5".
		if (type == "L_TICKET_COUNT" || type == "TICKET_COUNT")
		{
			this.ResourceValueLabel.text = "MAX +" + value;
		}
		else
		{
			this.ResourceValueLabel.text = string.Format("{0:#,0}", value);
		}
	}

	// 보상 표의 한 칸 (RW_n_TYPE, RW_n_VALUE, RW_n_CNT): 영웅이면 영웅 표의 이름이 제목
	public void setReward(string reward_type, int reward_value, int reward_cnt)
	{
		// Non-hero types and unknown heroes get an empty title. Item and resource layers never
		// show the title, but a summon label then starts with just " x".
		string title = string.Empty;
		if (reward_type == "HERO")
		{
			A.KNB hero = MainDataManager.instance.GetHeroData(reward_value);
			if (hero != null)
			{
				title = hero.HERO_NAME;
			}
		}
		this.setReward(title, reward_type, reward_value, reward_cnt);
	}
}
