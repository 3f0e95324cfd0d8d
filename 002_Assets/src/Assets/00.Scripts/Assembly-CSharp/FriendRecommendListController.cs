/*
 * Lists recommended players, or the results of a user search, as slots in an NGUI grid without
 * paging. Recommendations come from the friend manager through setFirstList, which also keeps them
 * in recommendList. Searches go through setSearchList and replace only the grid. friendType
 * selects the wording of the count label and returns to RECOMMEND whenever recommendations are
 * reloaded. After a friend request, requestFriendDone drops that player from recommendList and
 * then either reloads or lowers the count.
 */
using System.Collections.Generic;
using UnityEngine;
using GameCore;

public class FriendRecommendListController : MonoBehaviour
{
	public UIGrid friendListGrid;

	public GameObject friendSlot;

	public UILabel totalLabel;

	public UIInput userSearchInput;

	private UIPanel panel;

	private UIDraggablePanel dragPanel;

	private int friendCount;

	private List<A.ANB> recommendList;

	private int frIndex;

	private float cellHeight;

	private string friendType = "RECOMMEND";

	private void Start()
	{
		InitUserInfoDataManager();
	}

	private void InitUserInfoDataManager()
	{
		friendType = "RECOMMEND";
		MainDataManager.GetFriendManager().C(setFirstList);
	}

	public void setTotalLabel(int changed)
	{
		friendCount += changed;
		if (friendType == "RECOMMEND")
		{
			totalLabel.text = Localizer.Translate("_FRIEND_CNT_명의 친구를 추천합니다.").Replace("_FRIEND_CNT_", friendCount.ToString());
		}
		else
		{
			totalLabel.text = Localizer.Translate("_FRIEND_CNT_명의 친구가 검색되었습니다.").Replace("_FRIEND_CNT_", friendCount.ToString());
		}
	}

	private void setFirstList(List<A.ANB> friendList)
	{
		recommendList = friendList;
		setFriendList(friendList);
	}

	private void setFriendList(List<A.ANB> friendList)
	{
		clearFriends();
		friendCount = ((friendList == null) ? 0 : friendList.Count);
		setTotalLabel(0);
		// Rows restart at the top before the new slots are placed.
		frIndex = 0;
		if (friendList != null)
		{
			foreach (A.ANB friend in friendList)
			{
				makeFriendSlot(friend);
			}
		}
		initPosition();
	}

	private void initPosition()
	{
		if (panel == null)
		{
			panel = friendListGrid.transform.parent.GetComponent<UIPanel>();
		}
		if (dragPanel == null)
		{
			dragPanel = friendListGrid.transform.parent.GetComponent<UIDraggablePanel>();
		}
		panel.clipRange = new Vector4(panel.clipRange.x, panel.clipRange.y, panel.clipRange.z, panel.clipRange.w);
		panel.gameObject.transform.localPosition = new Vector3(panel.gameObject.transform.localPosition.x, panel.gameObject.transform.localPosition.y, panel.gameObject.transform.localPosition.z);
		// frIndex above 0 means at least one slot was created.
		if (dragPanel != null && frIndex > 0)
		{
			dragPanel.ResetPosition();
		}
		friendListGrid.Reposition();
	}

	private void clearFriends()
	{
		friendListGrid.ClearGrid();
	}

	public void setRecommendList()
	{
		InitUserInfoDataManager();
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
		gameObject.GetComponent<FriendRecommendSlotController>().setFriendInfo(friend);
		frIndex++;
	}

	public void searchUser()
	{
		friendType = "SEARCH";
		// An empty search box sends no request, but friendType still becomes SEARCH and the box is
		// cleared.
		if (!string.IsNullOrEmpty(userSearchInput.text))
		{
			setSearchList(userSearchInput.text);
		}
		userSearchInput.text = string.Empty;
	}

	private void setSearchList(string text)
	{
		MainDataManager.GetFriendManager().B(text, _setSearchList);
	}

	private void _setSearchList(List<A.ANB> searchList)
	{
		setFriendList(searchList);
	}

	public void requestFriendDone(long fr_user_seq)
	{
		if (recommendList == null)
		{
			return;
		}
		// If the seq is not found, num ends at recommendList.Count and nothing is removed.
		int num = 0;
		foreach (A.ANB recommend in recommendList)
		{
			if (recommend.FR_USER_SEQ == fr_user_seq)
			{
				break;
			}
			num++;
		}
		if (num < recommendList.Count)
		{
			recommendList.RemoveAt(num);
		}
		// Fewer than 6 remaining recommendations trigger a full reload; for example, 6 entries
		// minus the requested one leaves 5. Otherwise only the label count drops by one.
		if (recommendList.Count < 6)
		{
			InitUserInfoDataManager();
		}
		else
		{
			setTotalLabel(-1);
		}
	}
}
