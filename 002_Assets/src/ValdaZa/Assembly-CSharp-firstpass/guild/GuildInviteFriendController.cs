using UnityEngine;
using System.Collections.Generic;

public class GuildInviteFriendController : MonoBehaviour {
	
	public UIGrid friendListGrid;		// friend list grid
	public GameObject friendSlot; 		// prefab for friend list slot	
	public UIInput userSearchInput;		// 유저검색창
	
	private int friendListRange = 30;	// render list per time
	private int page = 1;				// current page
	
	private UIDraggablePanel dragPanel;	// for drag to left/right
	private UIPanel panel;
		
	private int pageAdd;				// page shifting factor	
	private int frIndex;				// friend's index in the list
	
	private float cellHeight;
		
	private bool isEmptyList = true; 	// if current list is empty or not	
	private bool has_more_page = true; 	// if page has more friend list;
	
	private bool is_change_list_type = false;
		
	// Use this for initialization
	void Start () {
		
		if(dragPanel==null)
		{		
			dragPanel = friendListGrid.transform.parent.GetComponent<UIDraggablePanel>();
			dragPanel.onDragFinished = OnDragFinished;	
		}
		
		loadToInviteFriendList();
	}
	
	/// <summary>
	/// when drag finished.
	/// is called if the player drag fiends page.
	/// </summary>
	void OnDragFinished()
	{
		if(pageAdd == 0)
		{						
			Vector3 constraint = dragPanel.panel.CalculateConstrainOffset(dragPanel.bounds.min, dragPanel.bounds.max);
		
			// left
			if (constraint.y > friendListGrid.GetComponent<UIGrid>().cellHeight/2) 
			{
				if(page > 1)
				{
					pageAdd = -1 ; 	
					getList();
				}			
			}				
			// right
			else if (constraint.y < friendListGrid.GetComponent<UIGrid>().cellHeight/2 * -1) 
			{
				// there are no more page
				if(!has_more_page)
				{
					return;
				}
				
				pageAdd = 1;
				getList();
			}
		}	
	}
	
	private void getList()
	{
		// The callback from SetLoading is kept so checkPosition can end the loading state after
		// drawing. The request itself runs after a one-second delay.
		ConstValue.selectServerDataCallback = MainViewController.SetLoading();
		
		Util.GameExtensions.InvokeDelayed(this, delegate() {		    
			refreshFriendList(false);
		}, 1f);
	}
	
	void OnEnable()
	{
		// When true, data is reloaded through the friend manager before the guild request.
		// Otherwise the guild request is made directly.
		if(MainDataManager.GetFriendManager().gel("INGAME"))
		{
			// user clicked from battle scene btn
			refreshFriendList(true);	
		}
		else
		{
			refreshFriendList(false);	
		}
		
		initPosition();
	}
	
	private void loadToInviteFriendList()
	{
		A.DNB gi = MainDataManager.GetDropManager().gep();
		// Requests page + pageAdd. page itself changes only after setFriendList receives a
		// non-empty result.
		MainDataManager.GetDropManager().B(gi.GUILD_SEQ, page + pageAdd, setFriendList);
	}
	
	private void setFriendList(List<A.ANB> friendList)
	{
		int listCount = (friendList == null) ? 0 : friendList.Count;			
		// More than one page of results means another page exists. Example: 31 entries with a
		// range of 30 sets has_more_page, and only the first 30 are drawn.
		has_more_page = listCount > friendListRange;
		
		frIndex = 0;
		
		// An empty result keeps the existing slots, so a drag past the end leaves the current page
		// visible.
		if(listCount > 0)
		{
			clearFriends();								
			isEmptyList = friendList.Count == 0;
			
			foreach(A.ANB friend in friendList)
			{	
				if(frIndex >= friendListRange)
				{
					break;
				}
				
				makeFriendSlot(friend);					
			}
		}						
		else
		{
			isEmptyList = true;
		}
		
		// change page
		if(!isEmptyList)
		{
			page += pageAdd;
		}
			
		// A plain refresh only repositions. Page turns and list-type switches go through
		// checkPosition, which scrolls to the top, runs the pending loading callback and clears
		// pageAdd.
		if(pageAdd == 0 && !is_change_list_type)
		{
			initPosition();
		}
		else
		{
			checkPosition();
			is_change_list_type = false;	
		}
	}
	
	/// <summary>
	/// Refreshs the friend list.
	/// </summary>
	/// <param name="isLoadData">true to reload data before refreshing, false to refresh the current list</param>
	public void refreshFriendList(bool isLoadData)
	{				
		frIndex = 0;
		
		if(isLoadData)
		{
			// load data from cache, data will be updated and then call loadToInviteFriendList
			MainDataManager.GetFriendManager().B(loadToInviteFriendList);// No Params.	
		}
		else
		{
			// refresh current list
			loadToInviteFriendList();
		}
				
	}
	
	private void checkPosition()
	{
		if(!isEmptyList)
		{	
			// set to top						
			dragPanel.ResetPosition();
		}
		
		friendListGrid.Reposition();
	
		// callback when got specific data
		if(ConstValue.selectServerDataCallback != null)
		{
			ConstValue.selectServerDataCallback();
			// Cleared after one call so a later refresh does not run it again.
			ConstValue.selectServerDataCallback = null;
		}
		
		pageAdd = 0 ;
	}
	
	private void initPosition()
	{
		if(panel == null)
		{
			panel = friendListGrid.transform.parent.GetComponent<UIPanel>();
		}
		
		Vector4 clipRange = panel.clipRange;				
		panel.clipRange = new Vector4(clipRange.x, panel.clipRange.y, clipRange.z, clipRange.w);
		panel.gameObject.transform.localPosition = new Vector3(panel.gameObject.transform.localPosition.x, panel.gameObject.transform.localPosition.y, panel.gameObject.transform.localPosition.z);
		friendListGrid.Reposition();
	}
	
	private void makeFriendSlot(A.ANB friend)
	{
		// The cell height is read when the first slot is made and reused afterwards.
		if(cellHeight == 0)
		{
			cellHeight = friendListGrid.GetComponent<UIGrid>().cellHeight;	
		}
		
		GameObject obj = (GameObject)GameObject.Instantiate(friendSlot);
		obj.transform.parent = friendListGrid.transform;
		obj.transform.localScale = new Vector3(1, 1, 1);
		obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, cellHeight*frIndex*-1, -10);
	    
		var ctrl = obj.GetComponent<GuildInviteFriendSlotController>();
			
		ctrl.setFriendInfo(friend);							
		frIndex++;
	}
	
	private void clearFriends() 
	{			
		Util.GameExtensions.DestroyChildren(friendListGrid);
	}
	
	public void showFriendList()
	{
		page = 1;
		pageAdd = 0;
		
		is_change_list_type = true;
		loadToInviteFriendList();
	}			
	
	public void searchUser()
	{
		// An empty search requests nothing, but the input is still cleared.
		if(!string.IsNullOrEmpty(userSearchInput.text))
		{			
			setSearchList(userSearchInput.text);
		}
		
		userSearchInput.text = string.Empty;
	}
		
	private void setSearchList(string text)
	{	
		MainDataManager.GetFriendManager().B(text, false, _setSearchList); 		
	}
	
	private void _setSearchList(List<A.ANB> searchList)
	{
		// Search results always count as page 1. is_change_list_type sends setFriendList through
		// checkPosition.
		page = 1;
		is_change_list_type = true;
		setFriendList(searchList);		
	}
}
