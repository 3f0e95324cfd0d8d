/*
 * Fills one battle-log slot from a CLB record: opponent identity and honor, victory or defeat,
 * time since the fight, net gold and plunder from the battle log, and which action button to show.
 * setBattleInfo must run first, because revenge, replay and visitFriendLobby read the user,
 * battleInfo and replay fields it sets. LeagueLogListController creates these slots and calls
 * setRevengeBtn after setBattleInfo to decide whether the buttons stay visible. replay and
 * visitFriendLobby store a "LEAGUE_"-prefixed layer name with the friend manager, which
 * LeagueInitController reads to reopen the matching log.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GameCore;

public class LeagueLogController : MonoBehaviour
{
	public UILabel userName;
	public UILabel honor;
	public UITexture userImage;
	public UILabel AccLvLabel;
	public GameObject victoryObject;
	public GameObject defeatObject;
	public UILabel rewardGold;
	public UILabel rewardHonor;
	public UILabel battleTime;
	public GameObject revengeBtnLayer;
	public GameObject replayBtnLayer;
	public GameObject shieldBtnLayer;
	public GameObject revengedBtnLayer;
	public GameObject onlineBtnLayer;
	private A.ANB user;
	private A.DLB battleInfo;
	/// <summary>
	/// Whose side the replay is taken from; set per battle result in setBattleInfo.
	/// </summary>
	private long replay_target_user_seq = 0;
	private string visit_from_layer = string.Empty;
	/// <summary>
	/// Gates setButtonDP. Once setRevengeBtn(false) clears it, button visibility no longer changes
	/// and replay passes false.
	/// </summary>
	private bool dp_all = true;
	
	private void setVictory()
	{
		victoryObject.SetActive(true);
		defeatObject.SetActive(false);
	}
	
	private void setDefeat()
	{
		victoryObject.SetActive(false);
		defeatObject.SetActive(true);
	}
	
	public void setBattleInfo( A.CLB battleHistory )
	{
		battleInfo = battleHistory.BATTLE_INFO;
		
		DateTime battle_at = battleInfo.BATTLE_AT;
		DateTime current_at = battleInfo.CURRENT_AT;
		bool isShieldOn = false;
		// The shield counts as on only when SHIELD_END_AT is non-empty and later than the record's
		// CURRENT_AT, not the device clock.
		if( !string.IsNullOrEmpty( battleInfo.SHIELD_END_AT ) )
		{
			DateTime shield_end = DateTime.Parse( battleInfo.SHIELD_END_AT );
			isShieldOn = shield_end > current_at;
		}
		
		string timeString = string.Empty;
		double totalDay = (current_at - battle_at).TotalDays;
		double totalHour = (current_at - battle_at).TotalHours;
		double totalMinute = (current_at - battle_at).TotalMinutes;
		// The coarsest whole unit wins, truncated: 1 day 5 h shows 1 day, 3 h 50 m shows 3 hours,
		// 50 m shows 50 minutes.
		if( totalDay >= 1 )
		{
			timeString = Localizer.Translate("_DAYS_일 전").Replace("_DAYS_", ((int)totalDay).ToString() );
		}
		else if( totalHour >= 1 )
		{
			timeString = Localizer.Translate("_HOURS_시간 전").Replace("_HOURS_", ((int)totalHour).ToString() );
		}
		else
		{
			timeString = Localizer.Translate("_MINS_분 전").Replace("_MINS_", ((int)totalMinute).ToString() );
		}
		battleTime.text = timeString;
				
		// The opponent is built from the battle record for getUserInfo and the revenge popup;
		// LEAGUE_POINT is filled from HONOR.
		this.user = new A.ANB();
		this.user.USER_SEQ = battleInfo.BATTLE_USER_SEQ;
		this.user.USER_NAME = battleInfo.USER_NAME;
		this.user.USER_ID = battleInfo.USER_ID;
		this.user.IMG_URL = battleInfo.IMG_URL;
		this.user.LEAGUE_IDX = battleInfo.LEAGUE_IDX;
		this.user.ACCOUNT_LV = battleInfo.ACCOUNT_LV;
		this.user.LEAGUE_POINT = battleInfo.HONOR;
		
		userName.text = battleInfo.USER_NAME;
		honor.text = battleInfo.HONOR + string.Empty;
		FQ.B( userImage, battleInfo.IMG_URL, true );
		if( AccLvLabel != null )
		{
			AccLvLabel.text = "LV" + battleInfo.ACCOUNT_LV;
		}
		
		// Attack results replay from the current user's USER_SEQ and defence results from the
		// opponent's BATTLE_USER_SEQ. Any other value leaves both result objects and
		// visit_from_layer unchanged.
		if( battleInfo.BATTLE_RESULT.Equals("ATT_VICTORY") )
		{
			setVictory();
			visit_from_layer = "Attack";
			replay_target_user_seq = MainDataManager.instance.uInfo.USER_SEQ;
		}
		else if( battleInfo.BATTLE_RESULT.Equals("DEF_VICTORY") )
		{
			setVictory();
			visit_from_layer = "Defence";
			replay_target_user_seq = battleInfo.BATTLE_USER_SEQ;
		}
		else if( battleInfo.BATTLE_RESULT.Equals("ATT_DEFEAT") )
		{
			setDefeat();
			visit_from_layer = "Attack";
			replay_target_user_seq = MainDataManager.instance.uInfo.USER_SEQ;
		}
		else if( battleInfo.BATTLE_RESULT.Equals("DEF_DEFEAT") )
		{
			setDefeat();
			visit_from_layer = "Defence";
			replay_target_user_seq = battleInfo.BATTLE_USER_SEQ;
		}
		
		// 보상
		rewardGold.text = "0";
		// Both labels default to "0", so a null or empty log shows zero rewards.
		rewardHonor.text = "0";
		List<A.ELB> BATTLE_LOG = battleHistory.BATTLE_LOG;
		int gold_cnt = 0;
		int tic_cnt = 0;
		int honor_cnt = 0;
		int plunder_cnt = 0;
		if( BATTLE_LOG != null )
		{
			if( BATTLE_LOG.Count > 0 )
			{
				// Each entry adds its VALUE to its family's total for the "+" types and subtracts
				// it for the "-" types; unknown types are ignored. E.g. GOLD+ 100, GOLD_BONUS+ 20
				// and GOLD- 30 net 90.
				foreach( A.ELB bl in BATTLE_LOG )
				{
					if(bl.TYPE.Equals( "GOLD+" ))
					{
						gold_cnt += bl.VALUE;
					}
					if( bl.TYPE.Equals( "GOLD_BONUS+" ) )
					{
						gold_cnt += bl.VALUE;
					}
					if( bl.TYPE.Equals( "GOLD_CONTINUE+" ) )
					{
						gold_cnt += bl.VALUE;
					}
					if(bl.TYPE.Equals( "GOLD-" ))
					{
						gold_cnt -= bl.VALUE;
					}
					
					if(bl.TYPE.Equals( "HONOR+" ))
					{
						honor_cnt += bl.VALUE;
					}
					if(bl.TYPE.Equals( "HONOR_BONUS+" ))
					{
						honor_cnt += bl.VALUE;
					}
					if(bl.TYPE.Equals( "HONOR_CONTINUE+" ))
					{
						honor_cnt += bl.VALUE;
					}
					if(bl.TYPE.Equals( "HONOR-" ))
					{
						honor_cnt -= bl.VALUE;
					}
					
					if(bl.TYPE.Equals( "PLUNDER+" ))
					{
						plunder_cnt += bl.VALUE;
					}
					if( bl.TYPE.Equals( "PLUNDER-" ))
					{
						plunder_cnt -= bl.VALUE;
					}
					
					if(bl.TYPE.Equals( "TICKET+" ))
					{
						tic_cnt += bl.VALUE;
					}
					if(bl.TYPE.Equals( "TICKET_BONUS+" ))
					{
						tic_cnt += bl.VALUE;
					}
					if(bl.TYPE.Equals( "TICKET_CONTINUE+" ))
					{
						tic_cnt += bl.VALUE;
					}
					if(bl.TYPE.Equals( "TICKET-" ))
					{
						tic_cnt -= bl.VALUE;
					}
				}
				
				// Positive totals get a leading "+", so 90 shows "+90"; zero shows "0" and
				// negatives keep their own minus sign. The honor label shows the plunder total.
				rewardGold.text = gold_cnt > 0 ? "+"+gold_cnt : string.Empty + gold_cnt; 
				rewardHonor.text = plunder_cnt > 0 ? "+"+plunder_cnt : string.Empty + plunder_cnt;
			}
		}

		// Button priority: shield first, then online (LOGIN 1), then no button when REVENGE_YN is
		// "Y", otherwise the revenge button.
		if( isShieldOn )
		{
			setButtonDP(false, false, true, false);
		}
		else
		{
			if( battleInfo.LOGIN == 1 )
			{
				setButtonDP(false, false, false, true);
			}
			else 
			{
				if( battleInfo.REVENGE_YN.Equals( "Y" ) )
				{
					setButtonDP(false, false, false, false);
				}
				else
				{
					setButtonDP(true, false, false, false);
				}
			}
		}
	}
	
	private void setButtonDP( bool revenge, bool revenged, bool shield, bool online )
	{
		if( dp_all )
		{
			revengeBtnLayer.SetActive( revenge );
			revengedBtnLayer.SetActive( revenged );
			shieldBtnLayer.SetActive( shield );
			onlineBtnLayer.SetActive( online );
		}
	}
	
	/// <summary>
	/// Hides every button before clearing dp_all. In the reverse order, setButtonDP would already
	/// be blocked and the buttons set by setBattleInfo would stay visible.
	/// </summary>
	public void setRevengeBtn( bool show )
	{
		if( !show )
		{
			setButtonDP( false, false, false, false );
		}
		
		dp_all = show;
	}
	
	public void setLeagueLogListController( LeagueLogListController lllController )
	{
	}

	public void setLogListController( NoticeLogController noticeController )
	{
	}

	public A.ANB getUserInfo()
	{
		return user;
	}
	
	/// <summary>
	/// Opens the league info popup for the stored opponent, placed under "03_Plunder" when that
	/// object exists and otherwise under "00_Common", with the league try count. It then passes
	/// BATTLE_SEQ to the league manager.
	/// </summary>
	public void revenge()
	{
		A.TryCountResult lgu = MainDataManager.instance.getBossTryCount( "LEAGUE", 0 );
		GameObject pmObject = (GameObject)Instantiate( Resources.Load( "Popup/Popup_LeagueInfo", typeof( GameObject ) ) );
		if( GameObject.Find( "03_Plunder" ) !=  null)
		{
			pmObject.transform.parent = GameObject.Find("03_Plunder").transform;
		}
		else
		{
			pmObject.transform.parent = GameObject.Find("00_Common").transform;
		}
		pmObject.transform.localPosition = new Vector3( 0, 0, -15000 );
		pmObject.transform.localScale = new Vector3( 1, 1, 1 );
		pmObject.name = "Popup_LeagueInfo";
		PopupLeagueInfoController popupLeagueInfoController = null;		
		popupLeagueInfoController = pmObject.GetComponent< PopupLeagueInfoController >();
			
		popupLeagueInfoController.gameObject.SetActive( true );
		popupLeagueInfoController.setOpponentInfo( this.user, true );
		popupLeagueInfoController.setTryCntInfo( lgu );
		
		MainDataManager.GetLeagueManager().C( battleInfo.BATTLE_SEQ );
	}
	
	public void replay()
	{
		// Stores the origin layer key with the friend manager before starting the replay with
		// REPLAY_KEY, dp_all and the replay target.
		MainDataManager.GetFriendManager().D( "LEAGUE_"+visit_from_layer );
		
		GameLog.Print( "battleInfo.REPLAY_KEY :"+battleInfo.REPLAY_KEY );
		
		MainDataManager.instance.setBattleType( A.EU.BattleType.league );
		MainDataManager.GetLeagueManager().B( battleInfo.REPLAY_KEY, dp_all, replay_target_user_seq );
	}

	public void visitFriendLobby()
	{
		MainDataManager.GetFriendManager().B( user.USER_SEQ );
		MainDataManager.GetFriendManager().D( "LEAGUE_"+visit_from_layer );
		// showDefenceTeam is the callback for this call; it ignores the list, sets
		// "WORLDMAP_BUDDY" and loads LoadingScene.
		MainDataManager.GetLeagueManager().B( user.USER_SEQ, new A.EU.LS( showDefenceTeam ) );
	}
	
	public void showDefenceTeam( List<UnitInfo> defenceList )
	{
		MainDataManager.GetLeagueManager().I( "WORLDMAP_BUDDY" );
		MainDataManager.LoadLevel( "LoadingScene" );
	}
}
