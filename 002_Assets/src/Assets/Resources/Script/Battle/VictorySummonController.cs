/*
 * Runs a pick-a-card reward scene with three cards and three rewards. setRewards deals the rewards
 * in random order, and taps are ignored until a 1.5 s delay opens input. The first pick always
 * yields reward1 and the second reward2; the other cards are dealt again so that the picked card
 * holds that reward. Each pick is sent to the league manager. oneMoreSummon checks the configured
 * currency before resetting the cards for a second pick, which firstSelected tracks.
 */
using System;
using UnityEngine;
using A;


public class VictorySummonController : MonoBehaviour {
	public StageRewardCardController[] cardControllers;
	public GameObject[] backCards;
	public GameObject cardFrontLayer;

	public GameObject btnLayer1;
	public GameObject btnLayer2;

	public GameObject NewHeroLayer;
	public GameObject RankupHeroLayer;

	/// <summary>
	/// true blocks selectCard; eventOpen clears it 1.5 s after the cards are dealt or reset.
	/// </summary>
	private bool eventReturn = true; 

	/// <summary>
	/// Index of the first picked card, -1 until then; decides whether a pick counts as first or
	/// second.
	/// </summary>
	private int firstSelected = -1;

	MLB reward1;
	MLB reward2;
	MLB reward3;

	/// <summary>
	/// Ignores repeated taps within one round; _oneMoreSummon clears it.
	/// </summary>
	bool selected;
	
	int select_card_cnt = 0;

	public void setRewards( MLB reward1, MLB reward2, MLB reward3  )
	{

		this.reward1 = reward1;
		this.reward2 = reward2;
		this.reward3 = reward3;

		// rand picks the slot for reward1 and rand_p decides which other slot gets reward2, e.g.
		// rand 1 with rand_p 0 puts reward2 in slot 2 and reward3 in slot 0, and rand_p 1 swaps
		// them; the three indices are always distinct.
		int rand = UnityEngine.Random.Range( 0 , 3 );
		int rand_p = UnityEngine.Random.Range( 0 , 2 );

		cardControllers[rand].setReward ( reward1 );
		cardControllers[(rand + 1 + rand_p)%3].setReward ( reward2 );
		cardControllers[(rand + 2 - rand_p)%3].setReward ( reward3 );
	 
		Util.GameExtensions.InvokeDelayed ( this , eventOpen, 1.5f );

	}
	
	void eventOpen()
	{
		eventReturn = false;
	}
	
	void setSelectCard1()
	{
		selectCard(0);
	}
	void setSelectCard2()
	{
		selectCard(1);
	}
	void setSelectCard3()
	{
		selectCard(2);
	}
	
	void selectCard( int i )
	{
		if(eventReturn) {

			return;
		}
		// Advances the tutorial if its manager object is in the scene.
		if(GameObject.Find("TutorialManager")!=null) GameObject.Find("TutorialManager").SendMessage("NextTutorial");

		if( !selected  )
		{
			selected = true;
			cardFrontLayer.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
			

			if ( firstSelected == -1 )
			{
				firstSelected = i;

				setCardFirst ( i );

				// Whichever card is tapped first is dealt reward1 again, so the first result is
				// reward1 wherever the card sits.
				MainDataManager.GetLeagueManager().B( reward1, rewardResult );
			} else 
			{
				setCardSecond ( i );
				MainDataManager.GetLeagueManager().C( reward2, rewardResult );
			}
			
			select_card_cnt ++;
			if ( select_card_cnt == 1 )
			{
				checkHeroReward( reward1 );
			} else 
			{
				checkHeroReward( reward2 );
			}
		}
	}
	
	void checkHeroReward( MLB reward )
	{
	}

	void rewardResult( A.VLB result )
	{
	}
	
	void oneMoreSummon()
	{
		A.UserInfo assetInfo = MainDataManager.GetEquipCharManager().gmp();
		int summonCost = MainDataManager.GetStageManager().cjf.onemoreSummonValue;
		int type = MainDataManager.GetStageManager().cjf.onemoreSummonType;
		
		int balance = assetInfo.GOLD;
		string toast = "";
		string method = "Subtract";
		// Types 1, 2 and 3 select gold, gem and ticket; any other type checks against gold with an
		// empty message.
		if ( type == 1 )
		{
			balance = assetInfo.GOLD; 
			method += "Gold";
			toast = "골드가 부족합니다.".Localize ();
		} else if ( type == 2 )
		{
			balance = assetInfo.GEM; 
			method += "Gem";
			toast = "보석이 부족합니다.".Localize ();
		} else if ( type == 3 )
		{
			balance = assetInfo.TICKET;
			method += "Ticket";
			toast = "티켓이 부족합니다.".Localize ();
		}
		
		// A shortfall shows a toast under 00_Common when that object exists, otherwise through the
		// default ToastAlert overload.
		if ( balance < summonCost )
		{
			if ( GameObject.Find("00_Common") != null )
			{
				MainViewController.ToastAlert ( toast, GameObject.Find("00_Common") );
			} else
			{
				MainViewController.ToastAlert ( toast );
			}
		} else
		{
			_oneMoreSummon();
		}
	}
	
	void _oneMoreSummon()
	{
		btnLayer1.SetActive(false);
		this.gameObject.SetActive ( false );
		foreach ( var t in backCards )
		{
			t.SetActive ( true );
		}
		// The first picked card and its back stay hidden, so only the two remaining cards can be
		// chosen.
		cardControllers[firstSelected].gameObject.SetActive ( false );
		backCards[firstSelected].SetActive ( false );
		selected = false;
		this.gameObject.SetActive ( true );// Mesh Renderer 리프레시
		eventReturn = true;

		// Input reopens after 1.5 s, as after the first deal.
		Util.GameExtensions.InvokeDelayed ( this , eventOpen, 1.5f );
	}
	
	void setCardFirst( int i )
	{

		cardControllers[i].setReward ( reward1 );
		
		int cnt = 0;
		bool isFirstChanged = false;
		
		// Randomly decides which of the two other cards gets reward2 and which gets reward3.
		int rand = UnityEngine.Random.Range( 0 , 2 );
		
		foreach ( var t in cardControllers )
		{
			if ( i != cnt )
			{
				if ( rand == 1 )
				{
					t.setReward ( isFirstChanged?reward2:reward3 );
				} else 
				{
					t.setReward ( isFirstChanged?reward3:reward2 );
				}
				isFirstChanged = true;
			}
			cnt ++;
		}
		foreach ( var t in backCards )
		{
			t.SetActive (false);
		}

		cardControllers[i].select(btnLayer1);
	}
	
	void setCardSecond( int i )
	{
		
		cardControllers[i].setReward ( reward2 );
		
		int cnt = 0;
	
		
		foreach(StageRewardCardController t in cardControllers )
		{
			if ( i != cnt )
			{
				// Only the card that is neither the current pick nor the first pick receives
				// reward3.
				if(firstSelected != cnt){
					t.setReward ( reward3 );
				}
			}
			cnt ++;
		}
		
		foreach ( var t in backCards )
		{
			t.SetActive (false);
		}

		cardControllers[i].select(btnLayer2);
	}
}
