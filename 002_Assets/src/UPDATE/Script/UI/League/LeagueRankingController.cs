/*
 * Shows the league ranking list in a draggable panel. OnEnable loads the list when a reload was
 * flagged by the user-manager event registered in Start or when the last list was empty. showList
 * rebuilds up to count_per_page slots and records the scroll offset of the current user's row.
 * checkTarget and checkCost write their verdict into chk["RESULT"] for the caller, and
 * setLeagueTarget hands the selected user to the league manager; both rely on getSelectedUser from
 * another part of this partial class.
 */
using UnityEngine;
using System.Collections.Generic;
using GameCore;
using Util;

public partial class LeagueRankingController : MonoBehaviour
{
	public GameObject slotGrid;
	public GameObject userSlot;
	public GameObject emptyRankingObject;

		
	private A.PW leagueDataMgr = null;
	private A.EU battleDataMgr = null;
	private A.MEB userDataMgr = null;
	
	private UIPanel panel;
	private UIDraggablePanel dragPanel;
	private float cellHeight = 0;
	private float myPosition = 0;
	
	/// <summary>
	/// Starts true so the first enable loads; cleared when a load starts in OnEnable and set again
	/// by setReload.
	/// </summary>
	private bool isReload = true;
	
	void Start()
	{
		MainDataManager.GetUserManager().B( A.PW.CW.C, this.gameObject, new A.PW.DW( setReload ) );
		panel = slotGrid.transform.parent.gameObject.GetComponent<UIPanel>();
		dragPanel = slotGrid.transform.parent.gameObject.GetComponent<UIDraggablePanel>();
		dragPanel.onDragFinished = new UIDraggablePanel.OnDragFinished( OnDragFinished );
	}
	
	private void OnDragFinished()
	{
	}
	
	private void setReload()
	{
		isReload = true;
	}
	
	/// <summary>
	/// The loading callback stored here is invoked and cleared by checkPosition once a page has
	/// been handled.
	/// </summary>
	private void getList()
	{
		ConstValue.selectServerDataCallback = MainViewController.SetLoading();
		GameExtensions.InvokeDelayed( this, () => loadLeagueUserList(), 1f );
	}
	
	private void OnEnable()
	{
		if( leagueDataMgr == null )
		{
			leagueDataMgr = MainDataManager.GetUserManager();
		}
				
		if( battleDataMgr == null )
		{
			battleDataMgr = MainDataManager.GetLeagueManager();
		}
		
		if( userDataMgr == null )
		{
			userDataMgr = MainDataManager.GetEquipCharManager();
		}
		
		if( isReload || isEmptyList )
		{
			isReload = false;
			loadLeagueUserList();
			setMyPosition();
		}
	}
	
	/// <summary>
	/// Reloads only when HONOR differs from the snapshot ur taken at the last loadLeagueUserList.
	/// </summary>
	public void updateUserResource()
	{
		A.UserInfo ui = userDataMgr.gmp();
		if( ui.HONOR != ur.HONOR )
		{
			loadLeagueUserList();
		}
	}
	
	A.UserInfo ur;
	public void loadLeagueUserList()
	{
		ur = userDataMgr.gmp();
		leagueDataMgr.B( new A.PW.HW( showList ) );
	}
	
	int count_per_page = 50;
	bool isEmptyList = true;
	
	List<A.ANB> leagueList;

	public void showList( A.ZNB listInfo )
	{
		count_per_page = listInfo.count_per_page;
		leagueList = listInfo.LIST;
		
		isEmptyList = leagueList == null? true :  leagueList.Count == 0;
		
		// The empty panel appears only when the list is empty and page is -1; an empty list on any
		// other page only repositions the grid.
		bool isEmpty = isEmptyList && listInfo.page == -1;
		
		emptyRankingObject.SetActive( isEmpty );
		
		Util.GameExtensions.DestroyChildren( slotGrid );
		
		if( isEmpty )
		{
			pageAdd = 0;
			leagueList = new List<A.ANB>();
			return;
		}
		
		if( isEmptyList )
		{
			checkPosition();
			return;
		}
		
		if( cellHeight == 0 )
		{
			cellHeight = slotGrid.GetComponent<UIGrid>().cellHeight;
		}
		
		myPosition = 0;
		
		int i = 0;
		A.UserInfo ui = MainDataManager.GetEquipCharManager().gmp();
		foreach( A.ANB bh in leagueList )
		{
			// Null entries are skipped without using a row index, so rows stay contiguous.
			if( bh == null )
			{
				continue;
			}
			
			if( i >= count_per_page )
			{
				break;
			}
			
			GameObject item = (GameObject)Instantiate( userSlot );
			item.transform.parent = slotGrid.transform;
			item.transform.localPosition = new Vector3( 0, 0-(i*cellHeight), -1 );
			item.transform.localScale = new Vector3( 1, 1, 1 );
			
			if( bh.USER_SEQ == ui.USER_SEQ )
			{
				myPosition = cellHeight * i;
			}
			
			i += 1;
			LeagueUserController luc = item.GetComponent< LeagueUserController >();
			luc.setUserInfo( bh, "MyRank" );
			luc.gameObject.name = "Slot_League_User_" + fillZero( bh.RANK );
			luc.setCheckBox( false );
		}
		
		// On the first page, the own row's offset is lifted by 150 and clamped at 0: with
		// cellHeight 100, row 3 gives 150 and row 1 gives -50, stored as 0.
		if( pageAdd == 0 )
		{
			myPosition = myPosition - 150;
			setMyPosition();
		}
		else
		{
			checkPosition();
		}
	}
	
	int pageAdd = 0;

	private void checkPosition()
	{
		if( !isEmptyList )
		{
			if( Mathf.Abs( panel.gameObject.transform.localPosition.y ) > 10 )
			{
				dragPanel.ResetPosition();
			}
		}

		slotGrid.GetComponent<UIGrid>().Reposition();
		if(ConstValue.selectServerDataCallback != null)
		{
			ConstValue.selectServerDataCallback();			
			ConstValue.selectServerDataCallback = null;
		}
		pageAdd = 0;
	}
	
	public void setMyPosition()
	{
		if( myPosition < 0 )
		{
			myPosition = 0;
		}
	}
	
	/// <summary>
	/// Left-pads to 20 characters: rank 42 becomes 18 zeros followed by "42".
	/// </summary>
	public string fillZero( int rank )
	{
		string target = "00000000000000000000"+rank;
		return target.Substring( target.Length - 20, 20 );
	}
	
	public void setLeagueTarget()
	{
		A.ANB ui = getSelectedUser();
		MainDataManager.instance.setBattleType( A.EU.BattleType.my_league );
		battleDataMgr.B( ui.USER_SEQ );
		battleDataMgr.B( ui.IMG_URL );
		
		battleDataMgr.B( ui );
	}
	
	public void checkTarget( Dictionary<string,bool> chk )
	{
		A.ANB ui = getSelectedUser();
		if( ui != null )
		{
			battleDataMgr.B( ui );
			checkCost( chk );
		}
		else
		{
			chk[ "RESULT" ] = false;
			MainViewController.ToastAlert( Localizer.Translate("공격할 대상을 선택하세요.") );
		}
	}
	
	public void checkCost( Dictionary<string,bool> chk )
	{
		A.UserInfo user = MainDataManager.instance.getUserInfo();
		// Gold equal to the cost passes: GOLD 500 and GOLD_COST 500 give true.
		if( user.GOLD < user.GOLD_COST )
		{
			chk[ "RESULT" ] = false;
			MainViewController.ToastAlert( Localizer.Translate("골드가 부족합니다.") );
		}
		else
		{
			chk[ "RESULT" ] = true;
		}
	}
}
