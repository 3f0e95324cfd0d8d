/*
 * Drives the league screen. When the object is enabled, it picks which of the leagueLayerList
 * sub-layers to show and fills the league and arena summary labels from the user-league callback.
 * Every frame it updates a reset countdown label and slider. OnEnable chooses a layer from the
 * battle type and from marker strings held by the league and friend managers, such as the
 * "LEAGUE_Attack" key that LeagueLogController stores before a visit. The countdown reads rti,
 * which is fetched in Start and again whenever the reset-time event registered in Start fires;
 * when the time runs out, the countdown sends a refresh request and pauses until that event
 * arrives.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using GameCore;
using Util;

public class LeagueInitController : MonoBehaviour
{
	public GameObject[] leagueLayerList;
	public MenuController menuController;
	public GameObject opponentInfoLayer;
	public UICheckbox[] btnCheckboxList;
	public UILabel leagueRewardRemainText;
	public UISlider leagueRewardRemainProgressBar;
	public UILabel arenaBattleRecordLabel;
	public UILabel arenaContinueWinCountLabel;
	public UILabel arenaMatchCostLabel;
	public UILabel continueVictoryLabel;
	public UILabel continueGoldLabel;
	public UILabel continueTicketLabel;
	public UISprite leagueIconSprite;
	public UILabel leagueNameLabel;
	public UILabel leaguePointRangeLabel;
	public UILabel victoryCntLabel;
	public UILabel defeatCntLabel;
	public UISprite costTypeSprite;
	public UILabel searchCostLabel;
	public UILabel rankLabel;
	public UILabel honorLabel;
	
	/// <summary>
	/// Gates the per-frame countdown. It starts true so Update runs from the first frame, is
	/// cleared when the timer expires, and is set again only by resetTimeLoaded.
	/// </summary>
	private bool isResetTimeLoaded = true;
	/// <summary>
	/// Makes the expiry request go out once per expiry: it is set when the request is sent and
	/// cleared as soon as a positive remaining time is seen again.
	/// </summary>
	private bool isLoadResetInfo = false;
	private A.ResetTimeInfo rti;
	
	void Start ()
	{
		// Registers resetTimeLoaded for the A.MEB.WBB.P event on this GameObject, so an expiry in
		// setLeagueRankingRemain ends with rti being fetched again.
		MainDataManager.instance.addEventListener( A.MEB.WBB.P, this.gameObject, new A.MEB.YBB( resetTimeLoaded ) );
		rti = MainDataManager.GetEquipCharManager().gnb( "LEAGUE" );
	}
	
	private void Update()
	{
		if( isResetTimeLoaded )
		{
			setLeagueRankingRemain();
		}
	}
	
	private void OnEnable()
	{
		// Returning from the team screen only shows the opponent info layer; it skips the layer
		// choice and the data refresh below.
		if( menuController.fromTeam )
		{
			opponentInfoLayer.SetActive(true);
			if( opponentInfoLayer.GetComponent<LeagueDefenceTeamController>().getRandomAttack() )
			{
				menuController.setTitle( Localizer.Translate("경기장") );
			}
			else
			{
				menuController.setTitle( Localizer.Translate("경기장") );
			}
		}
		else
		{
			// from_dp is consulted only when the battle type matches none of the three league
			// kinds. Because the type is checked first, a revenge_league type opens the defence
			// log even if from_dp is "REPLAY_DONE".
			string from_dp = MainDataManager.GetLeagueManager().gdn();
			if( MainDataManager.GetLeagueManager().B() == A.EU.BattleType.world_league )
			{
				// The layer setters are handed to GameExtensions.InvokeDelayed with 0.1f rather
				// than called here, while the final fallback setMenu1 runs immediately.
				GameExtensions.InvokeDelayed( this, () => setMyRanking(), 0.1f );
			}
			else if( MainDataManager.GetLeagueManager().B() == A.EU.BattleType.my_league )
			{
				GameExtensions.InvokeDelayed( this, () => setFriendRanking(), 0.1f );
			}
			else if( MainDataManager.GetLeagueManager().B() == A.EU.BattleType.revenge_league )
			{
				GameExtensions.InvokeDelayed( this, () => setDefenceLog(), 0.1f );
			}
			else if( from_dp.Equals("REPLAY_DONE") )
			{
				if( MainDataManager.GetLeagueManager().gcq() )
				{
					GameExtensions.InvokeDelayed( this, () => setDefenceLog(), 0.1f );
				}
				else
				{
					GameExtensions.InvokeDelayed( this, () => setAttackLog(), 0.1f );
				}
			}
			else if( from_dp.Equals("FROM_WORLDMAP_BUDDY") )
			{
				string visit_from_layer = MainDataManager.GetFriendManager().gdx();
				GameLog.Print("visit_from_layer : " + visit_from_layer);
				// These keys are "LEAGUE_" plus a layer name stored with the friend manager, e.g.
				// "LEAGUE_Attack" or "LEAGUE_Defence" from LeagueLogController. An unmatched key
				// changes no layer.
				if( visit_from_layer.Equals("LEAGUE_MyRank") )
				{
					GameExtensions.InvokeDelayed( this, () => setMyRanking(), 0.1f );
				}
				else if( visit_from_layer.Equals("LEAGUE_HighRank") )
				{
					GameExtensions.InvokeDelayed( this, () => setWorldRanking(), 0.1f );
				}
				else if( visit_from_layer.Equals("LEAGUE_Friend") )
				{
					GameExtensions.InvokeDelayed( this, () => setFriendRanking(), 0.1f );
				}
				else if( visit_from_layer.Equals("LEAGUE_Attack") )
				{
					GameExtensions.InvokeDelayed( this, () => setAttackLog(), 0.1f );
				}
				else if( visit_from_layer.Equals("LEAGUE_Defence") )
				{
					GameExtensions.InvokeDelayed( this, () => setDefenceLog(), 0.1f );
				}
			}
			else
			{
				setMenu1();
			}
		
			// Runs after whichever branch was taken, so the battle type read above is overwritten
			// only once the branch has used it, and the summary labels are refreshed through
			// cbGetUserLeagueInfo.
			MainDataManager.instance.setBattleType(A.EU.BattleType.league);
			MainDataManager.GetUserManager().B( cbGetUserLeagueInfo );
		}
	}
	
	/// <summary>
	/// Each key is optional: a missing "LEAGUE" or "ARENA" entry leaves those labels as they were.
	/// </summary>
	private void cbGetUserLeagueInfo( Dictionary<string, A.PLB> result )
	{
		A.PLB bh;
		if( result.TryGetValue("LEAGUE", out bh) )
		{
			setContinueLabel(bh);
		}
		if( result.TryGetValue( "ARENA", out bh) )
		{
			setArenaRecord(bh);
		}
	}
	
	/// <summary>
	/// Each ranking entry point first shows layer 0 alone, then tells its
	/// LeagueContinueVictoryController which list to load and ticks the matching checkbox (0 my
	/// ranking, 1 world, 2 buddy).
	/// </summary>
	private void setMyRanking()
	{
		setMenu1();
		leagueLayerList[0].GetComponent<LeagueContinueVictoryController>().setMyRanking();
		btnCheckboxList[0].isChecked = true;
	}
	
	private void setWorldRanking()
	{
		setMenu1();
		leagueLayerList[0].GetComponent<LeagueContinueVictoryController>().setWorldRanking();
		btnCheckboxList[1].isChecked = true;
	}
	
	private void setFriendRanking()
	{
		setMenu1();
		leagueLayerList[0].GetComponent<LeagueContinueVictoryController>().setBuddyRanking();
		btnCheckboxList[2].isChecked = true;
	}
	
	/// <summary>
	/// setMenu1 leaves layer 0 active and this then activates layer 2 as well, so both are on
	/// afterwards; setDefenceLog does the same with layer 3.
	/// </summary>
	private void setAttackLog()
	{
		setMenu1();
		leagueLayerList[2].SetActive(true);
	}
	
	private void setDefenceLog()
	{
		setMenu1();
		leagueLayerList[3].SetActive(true);
	}
	
	/// <summary>
	/// Activates only the layer at idx and deactivates the rest; an idx outside the array, e.g. -1,
	/// turns all layers off.
	/// </summary>
	public void setLeagueMenu(int idx)
	{		
		for(int i=0; i<leagueLayerList.Length; i++)
		{
			if(i==idx)
			{
				leagueLayerList[i].SetActive(true);
			}
			else
			{
				leagueLayerList[i].SetActive(false);
			}
		}
	}
	
	public void setMenu1()
	{
		setLeagueMenu(0);
	}

	public void setMenu2()
	{
		setLeagueMenu(1);
	}

	public void setMenu3()
	{
		setLeagueMenu(2);
	}

	public void setMenu4()
	{
		setLeagueMenu(3);
	}
	
	private void resetTimeLoaded()
	{
		isResetTimeLoaded = true;
		rti = MainDataManager.GetEquipCharManager().gnb( "LEAGUE" );
	}

	/// <summary>
	/// Called every frame while isResetTimeLoaded is true; does nothing until rti has been fetched.
	/// </summary>
	private void setLeagueRankingRemain()
	{
		if( rti == null )
		{
			return;
		}

		if( rti.GetRemainingTime().TotalSeconds > 0 )
		{
			isLoadResetInfo = false;
			
			string remainTime = string.Empty;
			TimeSpan span = rti.GetRemainingTime();
			// Under one day, minutes alone are shown when hours are zero, otherwise hours and
			// minutes. At a day or more, the same hours-and-minutes text is used, so whole days
			// are not shown.
			if (span.Days == 0)
			{
				if (span.Hours == 0)
				{
					remainTime = Localizer.Translate("_MINS_분 남음").Replace("_MINS_", span.Minutes.ToString());
				}
				else
				{
					remainTime = Localizer.Translate("_HOURS_시간 _MINS_분 남음").Replace("_HOURS_", span.Hours.ToString()).Replace("_MINS_", span.Minutes.ToString());
				}
			}
			else
			{
				remainTime = Localizer.Translate("_HOURS_시간 _MINS_분 남음").Replace("_HOURS_", span.Hours.ToString()).Replace("_MINS_", span.Minutes.ToString());
			}
			leagueRewardRemainText.text = remainTime;
			// Fraction of a 1440-minute day taken from hours and minutes only: 5 h 30 m left gives
			// 330 / 1440 ≈ 0.229, so the slider shows about 0.771.
			leagueRewardRemainProgressBar.sliderValue = 1 - ((span.Hours * 60 + span.Minutes) / (1440f));
		}
		else if( !isLoadResetInfo )
		{
			isLoadResetInfo = true;
			isResetTimeLoaded = false;
			
			MainDataManager.GetEquipCharManager().J();	
			MainDataManager.GetUserManager().B( A.PW.BW.C );
		}
	}
	
	private void setArenaRecord( A.PLB result)
	{
		// Builds the text as victory count, translated win suffix, a space, defeat count,
		// translated loss suffix.
		arenaBattleRecordLabel.text = result.V_CNT + Localizer.Translate("승") + " " + result.D_CNT + Localizer.Translate("패");
		arenaContinueWinCountLabel.text = result.VICTORY_CNT.ToString();
		arenaMatchCostLabel.text = result.SEARCH_COST.ToString();
	}
	
	public void setContinueLabel( A.PLB bh )
	{
		continueVictoryLabel.text = bh.VICTORY_CNT + string.Empty;
		continueTicketLabel.text = "+" + bh.CONTINUE_TICKET + string.Empty;
		continueGoldLabel.text = "+" + bh.CONTINUE_GOLD + string.Empty;
		
		A.UserInfo lf = MainDataManager.instance.getUserInfo();
		leagueIconSprite.spriteName = lf.LeagueImage;
		leagueNameLabel.text = lf.LeagueName;
		// The point range comes from the stage manager's entry for the user's LEAGUE_IDX and is
		// shown as "bottom - top".
		A.YNB lrri = MainDataManager.GetStageManager().ghe( lf.LEAGUE_IDX );
		leaguePointRangeLabel.text = lrri.SCORE_BOTTOM + " - " + lrri.SCORE_TOP;
		
		// _RANKING_PERCENT_ is replaced before _RANKING_ because _RANKING_ is its prefix. In the
		// other order, RANKING 12 would turn the percent token into "12PERCENT_".
		rankLabel.text = Localizer.Translate("_RANKING_ 위 (_RANKING_PERCENT_%)").Replace("_RANKING_PERCENT_", bh.RANKING_PERCENT.ToString()).Replace("_RANKING_", bh.RANKING.ToString());
		honorLabel.text = lf.HONOR + string.Empty;
		victoryCntLabel.text = bh.V_CNT + string.Empty;
		defeatCntLabel.text = bh.D_CNT + string.Empty;
		// Only L_TICKET and GEM change the cost icon; any other SEARCH_TYPE keeps the previous
		// sprite.
		switch( bh.SEARCH_TYPE )
		{
		case "L_TICKET":
			costTypeSprite.spriteName = "Icon_Money_LeagueTicket";
			break;
		case "GEM":
			costTypeSprite.spriteName = "Icon_Money_Crystal";
			break;
		}
		searchCostLabel.text = bh.SEARCH_COST.ToString();
	}
}
