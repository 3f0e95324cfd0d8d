/*
 * Lists the attack or defence battle log. On each enable it requests the log selected by
 * isAttackLog, and showList rebuilds one LeagueLogController slot per record, hiding all slot
 * buttons in the attack log.
 */
using UnityEngine;
using System.Collections.Generic;
using A;

public class LeagueLogListController : MonoBehaviour
{
	public GameObject slotGrid;
	public GameObject userSlot;
	public bool isAttackLog = true;
	
	private A.PW leagueDataMgr = null;
	
	private float cellHeight = 0;
	
	private void OnEnable()
	{
		if( leagueDataMgr == null )
		{
			leagueDataMgr = MainDataManager.GetUserManager();
		}
		
		loadLeagueUserList();
	}
	
	public void loadLeagueUserList()
	{
		if( isAttackLog )
		{
			leagueDataMgr.G( new A.PW.GW( showList ) );
		}
		else
		{
			leagueDataMgr.B( new A.PW.GW( showList ) );
		}
	}
	
	public void showList( List<CLB> leagueList )
	{
		if( cellHeight == 0 )
		{
			// The grid cell height is read once and reused; slots stack downward by it, so 80 puts
			// the third slot at y -160.
			cellHeight = slotGrid.GetComponent<UIGrid>().cellHeight;
		}
		Util.GameExtensions.DestroyChildren( slotGrid );
		
		int i = 0;
		foreach( CLB bh in leagueList )
		{
			GameObject item = (GameObject)Instantiate( userSlot );
			item.transform.parent = slotGrid.transform;
			item.transform.localPosition = new Vector3( 0, 0-(i*cellHeight), -1 );
			item.transform.localScale = new Vector3( 1, 1, 1 );
			
			i += 1;
			LeagueLogController lgc = item.GetComponent< LeagueLogController >();
			lgc.setBattleInfo( bh );
			lgc.gameObject.name = "Slot_League_User_" + fillZero( i );
			
			if( isAttackLog )
			{
				lgc.setRevengeBtn( false );
			}
			else
			{
				lgc.setLeagueLogListController(this);
				lgc.setRevengeBtn( true );
			}
		}
	}
	
	/// <summary>
	/// Keeps the last two digits: 7 gives "07", 123 gives "23".
	/// </summary>
	public string fillZero( int rank )
	{
		string target = "00"+rank;
		return target.Substring( target.Length - 2, 2 );
	}
	
	public void setRevengeUser( UserInfo targetUser )
	{
		MainDataManager.instance.setBattleType( A.EU.BattleType.revenge_league );
	}
}
