/*
 * Shows the player's linked-account friends in an NGUI grid, friendListRange entries per page.
 * Start registers drawFriends with the friend manager and hooks the drag panel. A vertical
 * overshoot of the drag calls showLineFriends, and so does setTab; showLineFriends sets page and
 * redraws from the manager's cached list. drawFriends slices that list for the page, rebuilds the
 * slot objects and clears pageAdd, which unlocks the next page turn. Gift sending goes through the
 * manager, and cbSendGiftResult updates the selected slot's button and marks the friend as gifted
 * in the stored list.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson2;
using GameCore;

public partial class KakaoFriendListController : MonoBehaviour
{	
	
	public UIGrid lineFriendGrid;		// friend list grid
	public GameObject friendSlot; 		// prefab for friend list slot	
	public GameObject lineLoginButton;
	public UILabel statusLabel;			// friend related status view
		
	/// <summary>
	/// Page size: page p covers list indexes (p-1)*50 through p*50-1.
	/// </summary>
	private int friendListRange = 50;	// render list per time
	
	private UIDraggablePanel dragPanel;	// for drag to left/right
	
	private int allFriendCount;			// total friend count
	
	/// <summary>
	/// Holds -1, 0 or +1. While it is non-zero, OnDragFinished ignores drags, until drawFriends
	/// resets it to 0.
	/// </summary>
	private int pageAdd;				// page shifting factor
	/// <summary>
	/// One-based page number, used by drawFriends to compute the slice start.
	/// </summary>
	private int page;					// current page
	
	// Use this for initialization
	void Start () {
		// Hands drawFriends to the friend manager as a callback tied to this gameObject, so the
		// manager can trigger a redraw.
		MainDataManager.GetFriendManager().B(A.MV.IU.B, gameObject, new A.MV.JU(drawFriends));
		
		if(dragPanel==null)
		{		
			// The grid's parent must carry a UIDraggablePanel, because its drag-finished event is
			// what drives paging.
			dragPanel = lineFriendGrid.transform.parent.GetComponent<UIDraggablePanel>();
			dragPanel.onDragFinished = OnDragFinished;	
		}
	}
	
	void OnEnable()
	{
		// If the entry fetched for this key reports negative remaining seconds, the equip-char
		// manager's J() runs before the gift buttons are redrawn.
		A.ResetTimeInfo m_SpecialOfferBundle = MainDataManager.GetEquipCharManager().gnb("DAILY_00");
		if(m_SpecialOfferBundle != null)
		{
			if(m_SpecialOfferBundle.GetRemainingTime().TotalSeconds < 0)
			{
				MainDataManager.GetEquipCharManager().J();
			}
		}
		initSendGiftBtn();
	}
	
	private void setTab()
	{
		A.UserLoginInfo us = MainDataManager.GetEquipCharManager().gmq();	
		
		// Friends are listed only when HAS_EXTERNAL is anything other than "N" and the login type
		// is non-zero. Otherwise the login button is shown along with a toast.
		if(us.HAS_EXTERNAL != "N" && MainDataManager.GetFirebaseManager().mLoginType != 0)
		{
			setStatusLabel();
			
			// hide login button
			Util.GameExtensions.SetActiveSafe(lineLoginButton, false);
			showLineFriends(1);

		}
		else
		{
			// turn on login button
			Util.GameExtensions.SetActiveSafe(lineLoginButton, true);
			MainViewController.ToastAlert(Localizer.Translate("LINE 로그인이 필요합니다."));
		}	
	}
	
	/// <summary>
	/// when drag finished.
	/// is called if the player drag fiends page.
	/// </summary>
	void OnDragFinished()
	{
		if(pageAdd == 0)
		{						
			// The constrain offset is how far the content is dragged past its bounds. An overshoot
			// larger than half a cell height, up or down, counts as a page turn.
			Vector3 constraint = dragPanel.panel.CalculateConstrainOffset(dragPanel.bounds.min, dragPanel.bounds.max);
		
			// left
			if (constraint.y > lineFriendGrid.GetComponent<UIGrid>().cellHeight/2) 
			{
				// A positive overshoot goes back one page, but never below page 1.
				if(page > 1)
				{
					pageAdd = -1 ; 	
					showLineFriends(page+pageAdd);
				}
			}				
			// right
			else if (constraint.y < lineFriendGrid.GetComponent<UIGrid>().cellHeight/2 * -1) 
			{
				// Turns forward only if entries remain beyond this page. With 120 friends, page 2
				// gives 50*2 = 100 < 120, so page 3 loads; on page 3, 150 is not below 120, so
				// nothing happens.
				if(friendListRange * page < allFriendCount)
				{
					pageAdd = 1;
					showLineFriends(page+pageAdd);
				}
			}
		}	
	}
	
	/// <summary>
	/// show line friends in grid view
	/// </summary>
	void showLineFriends(int to_page) 
	{	
		// page is set before drawing, and drawFriends decrements it again if the requested page
		// yields nothing.
		page = to_page;				
		drawFriends();
	}
	
	void drawFriends() 
	{				
		List<A.ANB> originalefl = MainDataManager.GetFriendManager().gem();
		
		// Without a list, page is decremented and pageAdd is cleared, so dragging works again and
		// the grid is left as it was.
		if(originalefl==null)
		{
			page = page - 1;
			pageAdd = 0 ;
			return;
		}
		
		allFriendCount = originalefl.Count;
		
		// The count is clamped to what remains. With 120 friends, page 3 starts at 100 and takes
		// 120-100 = 20 entries, while a full page takes 50.
		List<A.ANB> efl = originalefl.GetRange(((page-1)*friendListRange), ((page-1)*friendListRange + friendListRange) > allFriendCount ? (allFriendCount - (page-1) * friendListRange) : friendListRange);	
		// An empty slice is handled like a missing list: page goes back one, pageAdd is cleared
		// and the current slots stay.
		if(efl.Count == 0)
		{
			page = page - 1;
			pageAdd = 0 ;
			return;
		}
		
		// Old slots are destroyed only once the new slice is known to be non-empty.
		clearFriends();
		
		float cellHeight = lineFriendGrid.GetComponent<UIGrid>().cellHeight;
		int pos = 0;			
		foreach(A.ANB fi in efl)
		{	
			GameObject obj = (GameObject)GameObject.Instantiate(friendSlot);
			obj.transform.parent = lineFriendGrid.transform;
			obj.transform.localScale = new Vector3(1, 1, 1);
			// Each slot sits one cellHeight lower than the previous one (y = -cellHeight*pos) at z
			// -10. RepositionGrid then lays the grid out.
			obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, cellHeight*pos*-1, -10);
		    
			var ctrl = obj.GetComponent<FriendSlotController>();
			// pos restarts at 0 on every page, so it is the index within the page rather than
			// within the whole list.
			ctrl.setFriendInfo(pos, fi);
			
			pos++;
		}
		if(efl.Count > 0)
		{
			Util.GameExtensions.RepositionGrid(lineFriendGrid);	
		}	
		
		// Clearing pageAdd here lets the next OnDragFinished turn the page.
		pageAdd = 0 ;
	}
	
	// 하루가 지나 선물 기록이 초기화되면, 보이는 친구 슬롯의 선물 버튼을 다시 그린다
	void initSendGiftBtn()
	{
		// Reaches only the slots currently in the grid, that is, the page on screen.
		foreach(FriendSlotController slot in lineFriendGrid.GetComponentsInChildren<FriendSlotController>())
		{
			slot.initSendGiftBtn();
		}
	}
	
	void clearFriends() 
	{
		Util.GameExtensions.DestroyChildren(lineFriendGrid);
		var rul = Resources.UnloadUnusedAssets();	
	}	
		
	public void sendGift()
	{
		// The outcome arrives in cbSendGiftResult.
		MainDataManager.GetFriendManager().B(new A.MV.SU(cbSendGiftResult)); 
	}
	
	void cbSendGiftResult(A.VLB result) 
	{
		// Ends the loading overlay first, whatever the outcome.
		MainViewController.forceLoadingEnd();
		
		string msg = string.Empty; 
		if(result.RESULT)
		{
			msg = Localizer.Translate("선물 전송을 완료하였습니다.");
			setSentGift();
		}
		else if(result.RESULT_CODE == "E_FRIEND_ALREADY_RECEIVED_GIFT")
		{
			// The already-received code is handled like success: the slot's button is set to its
			// already-sent state and the friend is marked.
			msg = Localizer.Translate("이미 우정 포인트를 선물 한 친구입니다."); 
			setSentGift();
		}
		else
		{
			// The server code is prefixed in brackets, for example "[E_X] ...". The gift button on
			// the slot reached through gdz().gpw() is switched back on.
			msg = "[" + result.RESULT_CODE + "] " + Localizer.Translate("선물 전송 중 오류가 발생했습니다.");  
			
			// restore btn
			MainDataManager.GetFriendManager().gdz().gpw().GetComponent<FriendSlotController>().setGiftOnButton(true);						
		}
		
		MainViewController.ToastAlert(msg);
	}
	
	void setSentGift()
	{
		// set gift button disable
		MainDataManager.GetFriendManager().gdz().gpw().GetComponent<FriendSlotController>().setButtonAlready();
		
		// set selected game user setSentGift
		long user_seq = MainDataManager.GetFriendManager().gdz().fr.FR_USER_SEQ;		
		// Sets SENT_GIFT to 1 on every entry whose FR_USER_SEQ matches the selected friend, then
		// passes the list back to the manager's B.
		List<A.ANB> el = MainDataManager.GetFriendManager().gdw();
		foreach(A.ANB f in el)
		{
			if(f.FR_USER_SEQ == user_seq)
			{
				f.SENT_GIFT = 1;
			}
		}	
		
		MainDataManager.GetFriendManager().B(el);
	}
	
	public void LoginWithLine()
	{
		// Starts login through the Firebase manager with a null argument and false.
		MainDataManager.GetFirebaseManager().B(null, false);
	}
	
	private void setStatusLabel()
	{
		if(statusLabel != null)
		{
			// _CNT_ is replaced with the friend count formatted with "n0", so 1234 shows as
			// "1,234" under comma-grouping cultures. A null list shows 0.
			string status = Localizer.Translate("_CNT_명의 LINE 친구가 있습니다.");  
			int cnt = 0;
			
			List<A.ANB> fl = MainDataManager.GetFriendManager().gem();
			cnt = fl == null ? 0 : fl.Count;						
			
			statusLabel.text = status.Replace("_CNT_", cnt.ToString("n0"));
		}
	}
}
