/*
 * Drives one face-up reward card. setReward picks the hero, item, essence or gold layer by
 * REWARD_TYPE and fills it from stage manager lookups; ACCESSORY shares the item layer. The boss
 * and MLB overloads only convert their records to RewardInfo first. select() marks the card and
 * sets a flag that Update uses to slide it upward over half a second, after which the button layer
 * passed in is shown.
 */
using UnityEngine;
using A;

public class StageRewardCardController : MonoBehaviour {
	
	public GameObject heroLayer;
	public UISlider heroRankSlider;
	public UILabel heroNameLabel;
	public UISprite heroAltarSprite;
	
	public GameObject unitLayer;
	
	public UISprite jobIconSprite;
	public UILabel jobNameLabel;
	public Table jobTable;
	
	public GameObject ItemLayer;
	public UISlider itemRankSlider;
	public UILabel itemNameLabel;
	public UISprite itemIconSprite;
	public UILabel itemCntLabel;
	public UISprite itemJobTypeSprite;
	
	public GameObject EssenceLayer;
	public UISprite EssenceIconSprite;
	public UILabel EssenceNameLabel;
	public UISlider EssenceRankSlider;
	public UILabel EssenceCntLabel;
	
	public GameObject GoldLayer;
	public UILabel GoldLabel;


	public GameObject selectEffect;

	/// <summary>
	/// Set by select; Update clears it when the slide finishes.
	/// </summary>
	private bool move_up = false;
	/// <summary>
	/// Seconds since the slide began, added up in Update.
	/// </summary>
	private float d = 0;
	
	/// <summary>
	/// Button layer passed to select and activated when the slide ends; stays null if select was
	/// never called.
	/// </summary>
	private GameObject btnLayer = null;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if ( move_up )
		{
			d += Time.deltaTime;
			if ( d < 0.5f )
			{
				// y rises linearly from 0 to 50 over 0.5 s, e.g. d = 0.25 gives y = 25; x and z
				// are kept.
				base.gameObject.transform.localPosition = new Vector3 ( base.gameObject.transform.localPosition.x, 50.0f * (d / 0.5f ), base.gameObject.transform.localPosition.z );
			} else 
			{
				move_up = false;
				// Sets y to exactly 50 rather than 50 * d / 0.5, which would exceed 50 once d
				// passes 0.5.
				base.gameObject.transform.localPosition = new Vector3 ( base.gameObject.transform.localPosition.x, 50.0f, base.gameObject.transform.localPosition.z );
				if ( btnLayer != null )
				{
					btnLayer.SetActive ( true );
				}
			}
		}
	}
	
	public void setBossReward( OLB boss_reward )
	{
		// Copies only type, value and count, so boss rewards go through the shared setReward path.
		RewardInfo reward = new RewardInfo();
		reward.REWARD_TYPE =  boss_reward.REWARD_TYPE ;
		reward.REWARD_VALUE =  boss_reward.REWARD_VALUE ;
		reward.REWARD_CNT =  boss_reward.REWARD_CNT ;
		
		setReward ( reward );
	}
	
	public void setReward( MLB reward )
	{
		setReward ( RewardInfo.B ( reward ) );
	}

	public void setReward( RewardInfo reward )
	{
		// A type other than the five handled here leaves all layers as they were.
		if ( reward.REWARD_TYPE.Equals ( "HERO" ) )
		{
			heroLayer.SetActive ( true );
			ItemLayer.SetActive ( false );
			EssenceLayer.SetActive ( false );
			GoldLayer.SetActive ( false );
			
			setHeroInfo ( reward );
		} else if ( reward.REWARD_TYPE.Equals ( "ITEM" ) )
		{
			heroLayer.SetActive ( false );
			ItemLayer.SetActive ( true );
			EssenceLayer.SetActive ( false );
			GoldLayer.SetActive ( false );
			
			setItemInfo ( reward );
		} else if ( reward.REWARD_TYPE.Equals ( "ACCESSORY" ) )
		{
			heroLayer.SetActive ( false );
			ItemLayer.SetActive ( true );
			EssenceLayer.SetActive ( false );
			GoldLayer.SetActive ( false );
			
			setAccInfo ( reward );
		} else if ( reward.REWARD_TYPE.Equals ( "ESSENCE" ) )
		{
			heroLayer.SetActive ( false );
			ItemLayer.SetActive ( false );
			EssenceLayer.SetActive ( true );
			GoldLayer.SetActive ( false );
			
			setEssenceInfo ( reward );
		} else if ( reward.REWARD_TYPE.Equals ( "GOLD" ) )
		{
			heroLayer.SetActive ( false );
			ItemLayer.SetActive ( false );
			EssenceLayer.SetActive ( false );
			GoldLayer.SetActive ( true );
			
			setGoldValue ( reward );
		}
	}
	
	public void setHeroInfo( RewardInfo reward )
	{
		UnitInfo heroInfo = MainDataManager.GetStageManager().ggz(reward.REWARD_VALUE);

		KR.B ( jobIconSprite, heroInfo.JOB_TYPE );
		// The job label and table are optional and skipped when unassigned.
		if ( jobNameLabel != null )
		{
			jobNameLabel.text = heroInfo.JOB_NAME;
		}
		if ( jobTable != null )
		{
			jobTable.repositionNow = true;
		}


		
		heroNameLabel.text = heroInfo.HERO_NAME;

		// A positive count on a HERO reward replaces the unit's rank on the slider; ranks map to
		// 0..1 by dividing by 7, e.g. rank 5 gives about 0.714.
		if ( reward.REWARD_TYPE == "HERO" && reward.REWARD_CNT > 0 )
		{
			heroRankSlider.sliderValue = reward.REWARD_CNT / 7f;
		} else {
			heroRankSlider.sliderValue = heroInfo.RANK / 7f;
		}

		SR.B(heroRankSlider, heroInfo);

		SR.B ( heroAltarSprite, heroInfo );

		SR.B(unitLayer);
		HL heroLoader = SR.B(heroInfo, unitLayer, true);
		
	}
	
	public void setItemInfo( RewardInfo reward )
	{
		Item itemInfo = MainDataManager.GetStageManager().ghb(reward.REWARD_VALUE);
		itemRankSlider.sliderValue = itemInfo.RANK / 7f;
		itemNameLabel.text = itemInfo.NAME;
		itemIconSprite.spriteName = itemInfo.ICON;

		KR.B ( itemJobTypeSprite, itemInfo.JOB_TYPE );
		// Items show the job icon, while setAccInfo hides it; both clear the count label, which
		// the shared item layer could otherwise carry over from an earlier reward.
		itemJobTypeSprite.gameObject.SetActive ( true );
		itemCntLabel.text = string.Empty;
	}
	
	public void setAccInfo( RewardInfo reward )
	{
		BMB accInfo = MainDataManager.GetStageManager().ghg(reward.REWARD_VALUE);
		// Accessories use GRADE instead of RANK on the same /7 slider scale.
		itemRankSlider.sliderValue = accInfo.GRADE / 7f;
		itemNameLabel.text = accInfo.NAME;
		itemIconSprite.spriteName = accInfo.SPRITE_NAME;

		itemJobTypeSprite.gameObject.SetActive ( false );
		itemCntLabel.text = string.Empty;
	}
	
	public void setEssenceInfo( RewardInfo reward )
	{
		VMB essenceInfo = MainDataManager.GetStageManager().ghi ( reward.REWARD_VALUE );
		EssenceIconSprite.spriteName = "Essence_" + essenceInfo.ICON;
		EssenceNameLabel.text = essenceInfo.NAME;
		EssenceRankSlider.sliderValue = essenceInfo.RANK / 7f;

		// Counts of 1 or less all show X 1; a count of 3 shows X 3.
		EssenceCntLabel.text = reward.REWARD_CNT > 1 ? "X " + reward.REWARD_CNT + "" : "X 1";
	}
	
	public void setGoldValue( RewardInfo reward )
	{
		// Groups thousands with no decimals, e.g. 12345 shows 12,345 in a culture that uses
		// commas.
		GoldLabel.text = string.Format ("{0:#,0}", reward.REWARD_VALUE);
	}
	
	public void select( GameObject btnLayer )
	{
		// Stores the button layer for Update to reveal once the card has finished rising.
		this.btnLayer = btnLayer;
		move_up = true;
		selectEffect.SetActive ( true );
	}
}
