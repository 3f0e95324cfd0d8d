/*
 * Shows the player's friends in pages of 50 in an NGUI draggable grid. When the shop layer is
 * active it takes the Kakao friend list, otherwise the in-game list. refreshFriendList either
 * clears the cached list and asks the friend manager to reload it with setFriendList as the
 * callback, or redraws straight from the cache. setFriendList slices the page chosen by page and
 * pageAdd, and drag gestures set pageAdd to load the neighbouring page after a delay. Gift sending
 * also runs here: a Kakao message result arrives as JSON, status 0 triggers the gift request, and
 * a success marks the friend as gifted on the slot and in the stored Kakao list.
 */
using System.Collections.Generic;
using LitJson2;
using UnityEngine;
using GameCore;

public partial class FriendListController : MonoBehaviour
{
	public UIGrid friendListGrid;

	public GameObject friendSlot;

	public UILabel totalLabel;

	/// <summary>
	/// Page size; it also limits the next-page drag check.
	/// </summary>
	private int friendListRange = 50;

	private int curPageFriendCount = -1;

	private int page = 1;

	private UIDraggablePanel dragPanel;

	private UIPanel panel;

	private List<A.ANB> friendList;

	private int friendCount;

	/// <summary>
	/// Page step requested by a drag: -1, 0 or +1. While it is non-zero, further drags are ignored
	/// until checkPosition sets it back to 0.
	/// </summary>
	private int pageAdd;

	private int curPage;

	private int frIndex;

	private float cellHeight;

	private bool isEmptyList = true;

	private void Start()
	{
		// Only hooks the drag callback; the list is first drawn in OnEnable.
		if (dragPanel == null)
		{
			dragPanel = friendListGrid.transform.parent.GetComponent<UIDraggablePanel>();
			dragPanel.onDragFinished = OnDragFinished;
		}
	}

	private void OnDragFinished()
	{
		if (pageAdd != 0)
		{
			return;
		}
		Vector3 vector = dragPanel.panel.CalculateConstrainOffset(dragPanel.bounds.min, dragPanel.bounds.max);
		if (vector.y > friendListGrid.GetComponent<UIGrid>().cellHeight / 2f)
		{
			if (page > 1)
			{
				pageAdd = -1;
				getList();
			}
		}
		else if (vector.y < friendListGrid.GetComponent<UIGrid>().cellHeight / 2f * -1f && friendListRange * page < friendCount)
		{
			pageAdd = 1;
			getList();
		}
	}

	private void getList()
	{
		YKL.setEndAction = MainViewController.SetLoading();
		Util.GameExtensions.InvokeDelayed(this, delegate
		{
			refreshFriendList(false);
		}, 1f);
	}

	private void OnEnable()
	{
		// A pending INGAME flag or an open shop layer forces a reload from the server; otherwise
		// the cached list is redrawn.
		if (MainDataManager.GetFriendManager().checDupleTouch("INGAME") || GameObject.Find("00_Common").GetComponent<MenuController>().ShopLayer.activeSelf)
		{
			MainDataManager.GetFriendManager().setTouchEnd("INGAME");
			refreshFriendList(true);
		}
		else
		{
			refreshFriendList(false);
		}
		A.ResetTimeInfo openInfo = MainDataManager.GetEquipCharManager().gnb("DAILY_00");
		// A negative remaining time on the DAILY_00 entry means its period has passed, so J is
		// called and every visible slot's gift button is reset.
		if (openInfo != null && openInfo.GetRemainingTime().TotalSeconds < 0.0)
		{
			MainDataManager.GetEquipCharManager().J();
			initSendGiftBtn();
		}
		initPosition();
	}

	public void setTotalLabel(int changed, A.ANB fr)
	{
		friendCount += changed;
		if (changed < 0 && fr != null)
		{
			_ = friendList.Remove(fr);
			// Backfill: after the removal, the first friend of the next page has shifted to index
			// (curPage + 1) * 50 - 1 and gets a slot at the end of this page.
			if (friendCount >= (curPage + 1) * friendListRange)
			{
				makeFriendSlot(friendList[(curPage + 1) * friendListRange - 1]);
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
		if (totalLabel != null)
		{
			totalLabel.text = Localizer.Translate("총 [FFFF6B]_FRIEND_CNT_[-]명의 친구가 있습니다. (최대 50명)").Replace("_FRIEND_CNT_", friendCount.ToString());
		}
		// Reloads from the server only when a removal leaves this page empty while friends remain,
		// stepping back a page unless this is the first.
		if (changed == 0 || friendCount <= 0 || curPageFriendCount != 0)
		{
			return;
		}
		if (curPage <= 0)
		{
			refreshFriendList(true);
		}
		else
		{
			page--;
			refreshFriendList(true);
		}
	}

	private List<A.ANB> getFriendList()
	{
		if (friendList == null)
		{
			// The source list is chosen once and cached until refreshFriendList(true) sets
			// friendList back to null.
			friendList = (GameObject.Find("00_Common").GetComponent<MenuController>().ShopLayer.activeSelf ? MainDataManager.GetFriendManager().playerKakaoFriendList : MainDataManager.GetFriendManager().ingameFriendList);
		}
		return friendList;
	}

	private void setFriendList()
	{
		curPage = page + pageAdd - 1;
		Debug.Log("curPage : " + curPage);
		// setFriendList takes no argument, so after a server reload it reads the list through
		// getFriendList.
		friendList = getFriendList();
		friendCount = ((friendList == null) ? 0 : friendList.Count);
		setTotalLabel(0, null);
		// The grid is cleared before the page is sliced, so an empty target page leaves no slots.
		clearFriends();
		// A page exists only if some friend lies past its start: with 120 friends, curPage 2
		// starts at 100 and takes 120 - 100 = 20.
		if (friendCount > 0 && friendCount > curPage * friendListRange)
		{
			List<A.ANB> range = friendList;
			int index = curPage * friendListRange;
			int count;
			if (curPage * friendListRange + friendListRange > friendCount)
			{
				count = friendCount - curPage * friendListRange;
			}
			else
			{
				count = friendListRange;
			}
			List<A.ANB> list = range.GetRange(index, count);
			curPageFriendCount = list.Count;
			isEmptyList = curPageFriendCount == 0;
			foreach (A.ANB item in list)
			{
				makeFriendSlot(item);
			}
		}
		else
		{
			curPageFriendCount = 0;
			isEmptyList = true;
		}
		if (!isEmptyList)
		{
			page += pageAdd;
		}
		else
		{
			// On an empty target page, curPage is rolled back and page is kept.
			curPage -= pageAdd;
		}
		if (pageAdd == 0)
		{
			initPosition();
		}
		else
		{
			checkPosition();
		}
	}

	public void refreshFriendList(bool isLoadData)
	{
		// Rows restart at the top here, because clearFriends in this class does not reset frIndex.
		frIndex = 0;
		if (isLoadData)
		{
			friendList = null;
			MainDataManager.GetFriendManager().sendKaKaoFriendGetIngameFriendList(setFriendList);
		}
		else
		{
			setFriendList();
		}
	}

	private void checkPosition()
	{
		if (!isEmptyList)
		{
			dragPanel.ResetPosition();
		}
		friendListGrid.Reposition();
		// Closes the loading indicator opened by getList, then clears pageAdd so the next drag can
		// load again.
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
		if (cellHeight == 0f)
		{
			cellHeight = friendListGrid.GetComponent<UIGrid>().cellHeight;
		}
		GameObject gameObject = (GameObject)Instantiate(friendSlot);
		gameObject.transform.parent = friendListGrid.transform;
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, cellHeight * frIndex * -1f, -10f);
		// The slot also receives its row index.
		gameObject.GetComponent<FriendSlotController>().setFriendInfo(frIndex, friend);
		frIndex++;
	}

	// 하루가 지나 선물 기록이 초기화되면, 보이는 친구 슬롯의 선물 버튼을 다시 그린다
	private void initSendGiftBtn()
	{
		foreach (FriendSlotController slot in friendListGrid.GetComponentsInChildren<FriendSlotController>())
		{
			slot.initSendGiftBtn();
		}
	}

	private void clearFriends()
	{
		friendListGrid.ClearGrid();
	}

	public void cbKakaoSendGiftMessage(string data)
	{
		Debug.Log("cbKakaoSendGiftMessage data : " + data);
		LocalKakaoMessageResp localKakaoMessageResp = JsonMapper.ToObject<LocalKakaoMessageResp>(data);
		int status = localKakaoMessageResp.status;
		// Status 0 means the Kakao message went through, so the gift request follows; any other
		// status is shown as a toast using localKakaoMsgStatusMsg's text.
		if (status != 0)
		{
			string text = MainDataManager.GetFriendManager().localKakaoMsgStatusMsg(status);
			MainViewController.ToastAlert(text);
		}
		else
		{
			sendGift();
		}
	}

	public void sendGift()
	{
		MainDataManager.GetFriendManager().reqKakaoFriendSendGift(cbSendGiftResult);
	}

	private void cbSendGiftResult(A.VLB result)
	{
		// The loading overlay is closed before any outcome is reported.
		MainViewController.forceLoadingEnd();
		string str = string.Empty;
		if (result.RESULT)
		{
			str = Localizer.Translate("선물 전송을 완료하였습니다.");
			setSentGift();
		}
		else if (result.RESULT_CODE == "E_FRIEND_ALREADY_RECEIVED_GIFT")
		{
			str = Localizer.Translate("이미 우정 포인트를 선물 한 친구입니다.");
			setSentGift();
		}
		else
		{
			str = "[" + result.RESULT_CODE + "] " + Localizer.Translate("선물 전송 중 오류가 발생했습니다.");
			// On other errors, the gift button on the slot held by the buddy info is turned back
			// on so the player can try again.
			MainDataManager.GetFriendManager().getMyBuddyInfo().gpw().GetComponent<FriendSlotController>().setGiftOnButton(true);
		}
		MainViewController.ToastAlert(str);
	}

	private void setSentGift()
	{
		MainDataManager.GetFriendManager().getMyBuddyInfo().gpw().GetComponent<FriendSlotController>()
			.setButtonAlready();
		long friendUserSeq = MainDataManager.GetFriendManager().getMyBuddyInfo().fr.FR_USER_SEQ;
		List<A.ANB> playerKakaoFriendList = MainDataManager.GetFriendManager().playerKakaoFriendList;
		// Every entry with the matching user seq gets SENT_GIFT 1, and the list is then stored
		// back through setKakaoFriendList.
		foreach (A.ANB item in playerKakaoFriendList)
		{
			if (item.FR_USER_SEQ == friendUserSeq)
			{
				item.SENT_GIFT = 1;
			}
		}
		MainDataManager.GetFriendManager().setKakaoFriendList(playerKakaoFriendList);
	}
}
