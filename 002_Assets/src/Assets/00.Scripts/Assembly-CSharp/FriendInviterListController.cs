/*
 * Shows incoming friend requests in pages of 30 inside an NGUI draggable grid. The whole list
 * arrives through a callback from the friend manager and is cached in friendList. showList slices
 * the current page out of that list and builds one slot per entry. Dragging past either end of the
 * panel sets pageAdd to -1 or +1 and loads the neighbouring page after a delay; pageAdd stays
 * non-zero until checkPosition finishes that load. After an accept or reject, slots call
 * setTotalLabel(-1, friend), which trims the cached list, pulls the next entry up into this page
 * and reloads once the page is empty.
 */
using System.Collections.Generic;
using UnityEngine;
using GameCore;

public class FriendInviterListController : MonoBehaviour
{
	public UIGrid friendListGrid;

	public GameObject friendSlot;

	public GameObject friendListTabObject;

	public UILabel totalLabel;

	/// <summary>
	/// Page size, used in every slice and index computed from curPage.
	/// </summary>
	private int friendListRange = 30;

	/// <summary>
	/// Number of slots on the shown page; when setTotalLabel brings it to 0 while requests remain,
	/// the list is reloaded.
	/// </summary>
	private int curPageFriendCount = -1;

	/// <summary>
	/// One-based number of the page last shown; curPage is the zero-based page being built.
	/// </summary>
	private int page = 1;

	private UIPanel panel;

	private UIDraggablePanel dragPanel;

	private List<A.ANB> friendList;

	private int friendCount;

	/// <summary>
	/// Page step requested by a drag: -1, 0 or +1. While it is non-zero, further drags are ignored
	/// until checkPosition sets it back to 0.
	/// </summary>
	private int pageAdd;

	private int curPage;

	private float cellHeight;

	/// <summary>
	/// Row of the next slot to create; it sets the slot's y position and is reset by clearFriends.
	/// </summary>
	private int frIndex;

	private bool isEmptyList = true;

	private void Start()
	{
		clearFriends();
		if (dragPanel == null)
		{
			dragPanel = friendListGrid.transform.parent.GetComponent<UIDraggablePanel>();
			dragPanel.onDragFinished = OnDragFinished;
		}
		InitUserInfoDataManager();
	}

	private void OnDragFinished()
	{
		if (pageAdd != 0)
		{
			return;
		}
		Vector3 vector = dragPanel.panel.CalculateConstrainOffset(dragPanel.bounds.min, dragPanel.bounds.max);
		// A positive constrain offset beyond half a cell height loads the previous page, but only
		// after the first page; a negative one beyond half a cell loads the next page.
		if (vector.y > friendListGrid.GetComponent<UIGrid>().cellHeight / 2f)
		{
			if (page > 1)
			{
				pageAdd = -1;
				getList();
			}
		}
		else if (vector.y < friendListGrid.GetComponent<UIGrid>().cellHeight / 2f * -1f)
		{
			pageAdd = 1;
			getList();
		}
	}

	private void getList()
	{
		YKL.setEndAction = MainViewController.SetLoading();
		// The loading indicator's end action is kept in YKL.setEndAction so checkPosition can
		// close it once the page is drawn; showList(false) reuses the cached list instead of
		// fetching it again.
		Util.GameExtensions.InvokeDelayed(this, delegate
		{
			showList(false);
		}, 1f);
	}

	private void OnEnable()
	{
		if (MainDataManager.GetFriendManager().checDupleTouch("INVITER"))
		{
			MainDataManager.GetFriendManager().setTouchEnd("INVITER");
			InitUserInfoDataManager();
		}
		if (MainDataManager.GetFriendManager().checDupleTouch("INGAME"))
		{
			InitUserInfoDataManager();
		}
		initPosition();
	}

	private void InitUserInfoDataManager()
	{
		MainDataManager.GetFriendManager().B(setFriendList);
	}

	public void setTotalLabel(int changed, A.ANB fr)
	{
		friendCount += changed;
		if (changed < 0 && fr != null)
		{
			_ = friendList.Remove(fr);
			// After the removal, the entry that was first on the next page sits at index (curPage
			// + 1) * 30 - 1 and is appended here. Example: curPage 0 and 45 requests, one removed,
			// gives friendCount 44 ≥ 30, so friendList[29] gets a slot.
			if (friendCount >= (curPage + 1) * friendListRange)
			{
				makeFriendSlot(friendList[(curPage + 1) * friendListRange - 1]);
				friendListGrid.Reposition();
			}
			else
			{
				curPageFriendCount += changed;
			}
		}
		else
		{
			curPageFriendCount += changed;
		}
		totalLabel.text = Localizer.Translate("[FFFF6B]_FRIEND_CNT_[-]명이 나에게 친구신청을 했습니다.").Replace("_FRIEND_CNT_", friendCount.ToString());
		// Reloads only when a real change has emptied this page while requests remain; if this was
		// not the first page, it steps back one page first.
		if (changed == 0 || friendCount <= 0 || curPageFriendCount != 0)
		{
			return;
		}
		if (curPage <= 0)
		{
			InitUserInfoDataManager();
		}
		else
		{
			page--;
			InitUserInfoDataManager();
		}
	}

	private void setFriendList(List<A.ANB> frList)
	{
		friendList = frList;
		showList(true);
	}

	private void showList(bool isUpdate)
	{
		if (cellHeight == 0f)
		{
			cellHeight = friendListGrid.GetComponent<UIGrid>().cellHeight;
		}
		// Zero-based page to build: page 2 with pageAdd +1 gives curPage 2, which covers entries
		// 60–89.
		curPage = page + pageAdd - 1;
		if (isUpdate)
		{
			// With isUpdate false, the count maintained by setTotalLabel is kept.
			friendCount = ((friendList == null) ? 0 : friendList.Count);
		}
		setTotalLabel(0, null);
		List<A.ANB> list = new List<A.ANB>();
		if (friendCount > 0 && friendCount > curPage * friendListRange)
		{
			List<A.ANB> range = friendList;
			int index = curPage * friendListRange;
			int count;
			// The last page can be partial: with 70 requests and curPage 2, count is 70 - 60 = 10.
			if (curPage * friendListRange + friendListRange > friendCount)
			{
				count = friendCount - curPage * friendListRange;
			}
			else
			{
				count = friendListRange;
			}
			list = range.GetRange(index, count);
			curPageFriendCount = list.Count;
			isEmptyList = curPageFriendCount == 0;
		}
		else
		{
			curPageFriendCount = 0;
			isEmptyList = true;
		}
		// Old slots are cleared and page is advanced only when the target page has entries;
		// otherwise curPage is rolled back and the current slots stay.
		if (!isEmptyList)
		{
			clearFriends();
			foreach (A.ANB item in list)
			{
				makeFriendSlot(item);
			}
			page += pageAdd;
		}
		else
		{
			curPage -= pageAdd;
		}
		// pageAdd 0 means a direct load rather than a drag, so the panel is simply reset.
		if (pageAdd == 0)
		{
			initPosition();
		}
		else
		{
			checkPosition();
		}
	}

	private void checkPosition()
	{
		if (!isEmptyList)
		{
			dragPanel.ResetPosition();
		}
		friendListGrid.Reposition();
		if (YKL.setEndAction != null)
		{
			YKL.setEndAction();
			YKL.setEndAction = null;
		}
		pageAdd = 0;
	}

	private void initPosition()
	{
		if (panel == null)
		{
			panel = friendListGrid.transform.parent.GetComponent<UIPanel>();
		}
		panel.clipRange = new Vector4(panel.clipRange.x, panel.clipRange.y, panel.clipRange.z, panel.clipRange.w);
		panel.gameObject.transform.localPosition = new Vector3(panel.gameObject.transform.localPosition.x, panel.gameObject.transform.localPosition.y, panel.gameObject.transform.localPosition.z);
		if (dragPanel != null && !isEmptyList)
		{
			dragPanel.ResetPosition();
		}
		friendListGrid.Reposition();
	}

	private void makeFriendSlot(A.ANB friend)
	{
		GameObject gameObject = (GameObject)Instantiate(friendSlot);
		gameObject.transform.parent = friendListGrid.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		// Each slot goes one cell height below the previous one at z -10; for example, frIndex 2
		// with cellHeight 100 gives y -200.
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, cellHeight * frIndex * -1f, -10f);
		gameObject.GetComponent<FriendInviterSlotController>().setFriendInfo(friend);
		frIndex++;
	}

	private void clearFriends()
	{
		frIndex = 0;
		friendListGrid.ClearGrid();
	}
}
