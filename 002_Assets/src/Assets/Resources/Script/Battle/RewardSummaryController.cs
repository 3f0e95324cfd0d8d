/*
 * Fills one compact reward slot from a reward record. Each call first resets to the rank layer
 * with all icons hidden, then REWARD_TYPE decides which icon, star row, gold row or generic value
 * row to show. The MLB overload converts through RewardInfo.B and ends in the same method.
 */
using UnityEngine;
using A;


public class RewardSummaryController : MonoBehaviour
{
	
	public GameObject[] rankStarts;
	public UISprite heroSprite;
	public UISprite itemSprite;
	public UISprite essenceSprite;
	public GameObject RankLayer;
	
	public GameObject CompoundLayer;
	public UILabel CompoundLabel;
		
	public GameObject GoldLayer;
	public UILabel GoldLabel;
	public UISprite ResourceSprite;
	
	public UISprite FrameSprite;
	
	public UILabel CntLabel;


	public void setReward( MLB reward )
	{
		setReward ( RewardInfo.B ( reward ) );
	}

	public void setReward( RewardInfo reward )
	{
		// Resetting first lets the same slot be reused for a different reward type without
		// leftover layers.
		RankLayer.SetActive ( true );
		CompoundLayer.SetActive ( false );
		GoldLayer.SetActive ( false );
		itemSprite.gameObject.SetActive ( false );
		heroSprite.gameObject.SetActive ( false );
		essenceSprite.gameObject.SetActive ( false );
		
		// Type matching is exact and case-sensitive; any type not listed falls to the final else,
		// which shows REWARD_VALUE in the compound layer.
		if ( reward.REWARD_TYPE.Equals ( "HERO" ) )
		{
			heroSprite.gameObject.SetActive ( true );
			
			UnitInfo unitInfo = MainDataManager.GetStageManager().ggz (reward.REWARD_VALUE );

			heroSprite.spriteName = unitInfo.SPRITE_NAME;

			// A positive REWARD_CNT overrides the unit's own rank, e.g. a count of 5 lights the
			// fifth star even if the unit's rank is 3.
			int rank;
			if ( reward.REWARD_CNT > 0 )
			{
				rank = reward.REWARD_CNT;
			} else 
			{
				rank = unitInfo.RANK;
			}
				
			// Only the star at index rank - 1 is lit; a rank of 0, or one above the array length,
			// lights none.
			for ( int i=0; i<rankStarts.Length; i++ )
			{
				rankStarts[i].SetActive ( i + 1 == rank );
			}

			SR.C ( FrameSprite, unitInfo );


		} else if ( reward.REWARD_TYPE.Equals ( "ITEM" ) )
		{
			itemSprite.gameObject.SetActive ( true );
			
			Item item = MainDataManager.GetStageManager().ghb ( reward.REWARD_VALUE );


			itemSprite.spriteName = item.ICON;
			for ( int i=0; i<rankStarts.Length; i++ )
			{
				rankStarts[i].SetActive ( i + 1 == item.RANK );
			}
		} else if ( reward.REWARD_TYPE.Equals ( "ESSENCE" ) )
		{
			essenceSprite.gameObject.SetActive ( true );

			VMB essenceInfo = MainDataManager.GetStageManager().ghi( reward.REWARD_VALUE );

			essenceSprite.spriteName = "Essence_" + essenceInfo.ICON;
			for ( int i=0; i<rankStarts.Length; i++ )
			{
				rankStarts[i].SetActive ( i + 1 == essenceInfo.RANK );
			}
			
			CntLabel.gameObject.SetActive ( true );
			// Shows the count with an x prefix, e.g. x3.
			CntLabel.text = "x" + reward.REWARD_CNT;
		} else if ( reward.REWARD_TYPE.Equals ( "GOLD" ) )
		{
			RankLayer.SetActive ( false );
			GoldLayer.SetActive ( true );
			GoldLabel.text = reward.REWARD_VALUE + "" ;
		} else if ( reward.REWARD_TYPE.Equals ( "F_PT" ) )
		{
			RankLayer.SetActive ( false );
			GoldLayer.SetActive ( true );
			ResourceSprite.spriteName = "Icon_FPT";
			GoldLabel.text = reward.REWARD_VALUE + "";
		} else
		{
			RankLayer.SetActive ( false );
			CompoundLayer.SetActive ( true );
			CompoundLabel.text = reward.REWARD_VALUE + "";
		}
	}
}
