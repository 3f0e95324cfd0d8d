/*
 * Fills one reward row from a reward record. The range text is always set, and the icon group
 * whose type string matches REWARD_TYPE is filled and shown. Hero, item, essence and accessory
 * types also look up a sprite by REWARD_VALUE. The record is kept so a later tap can open the
 * shared reward info view for the same type and value.
 */
using UnityEngine;

public class LeagueRewardSlotController : MonoBehaviour
{
	public GameObject rankingObject;
	public UILabel rewardRangeLabel;
	
	public GameObject iconGold;
	public UILabel goldTextLabel;
	public GameObject iconGem;
	public UILabel gemTextLabel;
	public GameObject iconHero;
	public UILabel heroTextLabel;
	public UISprite heroSprite;
	public GameObject iconItem;
	public UILabel itemTextLabel;
	public UISprite itemSprite;
	public GameObject iconSummon;
	public UILabel summonTextLabel;
	public GameObject iconEssence;
	public UILabel essenceTextLabel;
	public UISprite essenceSprite;
	public GameObject iconBadge;
	public UILabel badgeTextLabel;
	public GameObject iconABadge;
	public UILabel aBadgeTextLabel;
	public GameObject iconAcc;
	public UILabel accTextLabel;
	public UISprite accSprite;
	public GameObject iconTicket;
	public UILabel ticketTextLabel;
	public GameObject iconLTicket;
	public UILabel lTicketTextLabel;

	public GameObject UnderLineLayer;

	A.LeagueRewardInfo reward = null;
	
	public void setLeagueReward(A.LeagueRewardInfo reward)
	{
		this.reward = reward;

		rewardRangeLabel.text = reward.REWARD_RANGE_TEXT;

		// Each type check is a separate if on an exact string, so an unrecognised type shows only
		// the range label and leaves every icon as it was.
		if(reward.REWARD_TYPE=="GOLD"){
			goldTextLabel.text = reward.REWARD_MSG;
			iconGold.SetActive(true);
		}
		if(reward.REWARD_TYPE=="GEM"){
			gemTextLabel.text = reward.REWARD_MSG;
			iconGem.SetActive(true);
		}
		if(reward.REWARD_TYPE=="HERO"){
			A.KNB hb = MainDataManager.instance.GetHeroData(reward.REWARD_VALUE);
			heroTextLabel.text = reward.REWARD_MSG;
			heroSprite.spriteName = hb.HeroSpriteName;
			iconHero.SetActive(true);
		}
		if(reward.REWARD_TYPE=="ITEM"){
			Item i = MainDataManager.instance.getItem(reward.REWARD_VALUE);
			itemTextLabel.text = reward.REWARD_MSG;
			// Item icons use four-digit sprite names, accessories use three digits with an Acc_
			// prefix, and essence icons use the raw ICON value.
			itemSprite.spriteName = fillZero(i.ICON, 4);
			iconItem.SetActive(true);
		}
		if(reward.REWARD_TYPE=="SUMMON"){
			summonTextLabel.text = reward.REWARD_MSG;
			iconSummon.SetActive(true);
		}
		if(reward.REWARD_TYPE=="ESSENCE"){
			A.VMB e = MainDataManager.instance.getJobEssenceDB(reward.REWARD_VALUE);
			essenceTextLabel.text = reward.REWARD_MSG;
			essenceSprite.spriteName = "Essence_"+e.ICON;
			iconEssence.SetActive(true);
		}
		if(reward.REWARD_TYPE=="BADGE"){
			badgeTextLabel.text = reward.REWARD_MSG;
			iconBadge.SetActive(true);
		}
		if(reward.REWARD_TYPE=="A_BADGE"){
			aBadgeTextLabel.text = reward.REWARD_MSG;
			iconABadge.SetActive(true);
		}
		if(reward.REWARD_TYPE=="ACCESSORY"){
			A.BMB a = MainDataManager.instance.getAccessoryDB(reward.REWARD_VALUE);
			accTextLabel.text = reward.REWARD_MSG;
			accSprite.spriteName = "Acc_"+fillZero(a.ICON, 3);
			iconAcc.SetActive(true);
		}
		if(reward.REWARD_TYPE=="TICKET"){
			ticketTextLabel.text = reward.REWARD_MSG;
			iconTicket.SetActive(true);
		}
		if(reward.REWARD_TYPE=="L_TICKET"){
			lTicketTextLabel.text = reward.REWARD_MSG;
			iconLTicket.SetActive(true);
		}
		
	}

	public void setUnderLine(bool show)
	{
		if(UnderLineLayer!=null){
			UnderLineLayer.SetActive(show);
		}
	}

	public void showRewardInfo()
	{
		// Nothing happens until setLeagueReward has stored a record, and only the type and value
		// are passed on.
		if(reward!=null){
			MainViewController.RewardInfo(new A.RewardInfo(){REWARD_TYPE = reward.REWARD_TYPE, REWARD_VALUE = reward.REWARD_VALUE});
		}
	}

	public string fillZero(string icon, int idx)
	{
		// Prefixes four zeros and keeps the last idx characters: icon 7 with idx 4 gives 00007 and
		// then 0007, and icon 12 with idx 3 gives 000012 and then 012.
		string i = "0000"+icon;
		return i.Substring(i.Length-idx);
	}
}
