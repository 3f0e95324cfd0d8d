/*
 * Runs the friend-invite page: a paged friend list, a reward list and an invite-count label.
 * OnEnable shows the login button and stops when HAS_EXTERNAL is "N" or mLoginType is not 0;
 * otherwise a friend-manager callback updates the status and shows page 1. Dragging past either
 * end of the list changes page by one and redraws up to 25 friend slots, and drawFriends steps
 * page back when nothing can be shown. Start hands drawFriends and refreshInviteStatus to the
 * friend manager under two event keys, then builds the reward list once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KakaoFriendInviteController : MonoBehaviour
{
	public UIGrid lineFriendGrid;
	public GameObject inviteSlot;
	public UIGrid lineRewardGrid;
	public GameObject rewardSlot;
	public GameObject lineLoginButton;
	public UILabel inviteStatusLabel;

	private UIDraggablePanel dragPanel;
	/// <summary>
	/// Page size: each page shows up to 25 friends.
	/// </summary>
	private int friendListRange = 25;
	private int allFriendCount = 0;
	/// <summary>
	/// Current page, counted from 1; stays 0 until the first showLineFriends.
	/// </summary>
	private int page = 0;
	/// <summary>
	/// -1 or 1 while a page change is in progress, 0 otherwise; OnDragFinished acts only when it is
	/// 0.
	/// </summary>
	private int pageAdd = 0;
	private List<KakaoFriendSlotController> frdSlotList;
	private int drawedCount = 0;

	void Start()
	{
		MainDataManager.GetFriendManager ().B (A.MV.IU.C, gameObject, new A.MV.JU(drawFriends));
		MainDataManager.GetFriendManager ().B (A.MV.IU.D, gameObject, new A.MV.JU(refreshInviteStatus));

		if (dragPanel == null) {
			dragPanel = lineFriendGrid.transform.parent.GetComponent<UIDraggablePanel> ();
			dragPanel.onDragFinished = OnDragFinished;
		}

		drawRewardList ();
	}

	void OnEnable()
	{
		A.UserLoginInfo mr = MainDataManager.GetEquipCharManager().gmq();

		if (mr.HAS_EXTERNAL == "N" || MainDataManager.GetFirebaseManager().mLoginType != 0)
		{
			Util.GameExtensions.SetActiveSafe(lineLoginButton, true);
			MainViewController.ToastAlert(A.MR.B("LINE 로그인이 필요합니다."));
			return;
		}

		Util.GameExtensions.SetActiveSafe(lineLoginButton, false);
		MainDataManager.GetFriendManager().B(delegate(List<string> invitedList)
		{
			setInviteStatus();
			showLineFriends(1);
		});
	}

	private void OnDragFinished()
	{
		if (pageAdd == 0)
		{
			Vector3 vector1 = dragPanel.panel.CalculateConstrainOffset (dragPanel.bounds.min, dragPanel.bounds.max);
			// An overscroll of more than half a cell at the top goes back a page, past the bottom
			// forward a page. With cellHeight 100, an offset of 60 goes back, -60 goes forward and
			// 30 does nothing.
			if(vector1.y > (lineFriendGrid.GetComponent<UIGrid> ().cellHeight * 0.5f)) // otside up
			{
				if (page > 1) {
					pageAdd = -1;
					showLineFriends (page + pageAdd);
				}
			}
			else if(vector1.y < (lineFriendGrid.GetComponent<UIGrid> ().cellHeight * 0.5f)*-1) // outside down
			{
				// Goes forward only if more friends remain: with 60 friends, page 2 (up to 50) may
				// advance, page 3 may not.
				if (friendListRange * page < allFriendCount)
				{
					pageAdd = 1;
					showLineFriends (page + pageAdd);
				}
			}
		}
	}

	private void showLineFriends(int to_page)
	{
		page = to_page;
		drawFriends ();
	}

	private void drawFriends()
	{
		A.UserLoginInfo mr = MainDataManager.GetEquipCharManager().gmq();
		// kakao 연결 X
		if (mr.HAS_EXTERNAL == "N")
		{
			// Stepping page back undoes the move set by showLineFriends, so a failed draw keeps
			// the previous page number.
			page--;
			pageAdd = 0;
			return;
		}

		List<A.ANB>  allFriendList = MainDataManager.GetFriendManager().E();
		if (allFriendList == null)
		{
			page--;
			pageAdd = 0;
			return;
		}
		allFriendCount = allFriendList.Count;
		// Start is (page-1)*25 and the length is clamped to what is left; page 3 of 60 friends
		// starts at 50 and takes 10.
		List<A.ANB> friendList = allFriendList.GetRange ((page-1) * friendListRange, ((((page-1) * friendListRange)+friendListRange) > allFriendCount) ?allFriendCount-((page-1) * friendListRange) : friendListRange);
		if (friendList.Count == 0)
		{
			page--;
			pageAdd = 0;
			return;
		}

		// Old slots are cleared only once the new page is known to have entries.
		clearFriends();
		float cellHeight = lineFriendGrid.GetComponent<UIGrid>().cellHeight;
		int index = 0;

		if (frdSlotList == null) {
			frdSlotList = new List<KakaoFriendSlotController> ();
		}
			
		foreach(A.ANB fr in friendList)
		{
			GameObject go = (GameObject)Instantiate(inviteSlot);
			go.transform.parent = lineFriendGrid.transform;
			go.transform.localScale = new Vector3(1, 1, 1);
			// Each slot sits one cell lower at z -10; RepositionGrid then lays them out.
			go.transform.localPosition = new Vector3(0, cellHeight*index*-1, -10);
			KakaoFriendSlotController fsc = go.GetComponent<KakaoFriendSlotController>();
			fsc.setFriend(fr);
			frdSlotList.Add (fsc);

			index++;
		}
		if (friendList.Count > 0) {
			Util.GameExtensions.RepositionGrid (lineFriendGrid);
		}

		// Reset here so the next drag can change the page again.
		pageAdd = 0;
	}

	IEnumerator drawProfileImages()
	{
		while (pageAdd == 0 && frdSlotList != null && frdSlotList.Count > 0 && frdSlotList.Count > drawedCount)
		{
			frdSlotList [drawedCount].drawProfileImage ();
			drawedCount++;
			yield return null;
		}
	}

	private void clearFriends()
	{
		drawedCount = 0;
		if (frdSlotList != null)
		{
			frdSlotList.Clear ();
		}
		FQ.ClearProfileImages ();
		Util.GameExtensions.DestroyChildren (lineFriendGrid);

		AsyncOperation async = Resources.UnloadUnusedAssets ();
	}

	private void drawRewardList()
	{
		List<A.RNB> rEWARD_INFOList = MainDataManager.GetStageManager().getInviteRewardInfoList();
		// An empty reward list draws nothing.
		if (rEWARD_INFOList.Count == 0)
		{
			return;
		}

		float num = lineRewardGrid.GetComponent<UIGrid>().cellHeight;
		int num2 = 0;
		foreach (A.RNB current in rEWARD_INFOList)
		{
			GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(rewardSlot);
			gameObject.transform.parent = lineRewardGrid.transform;
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);

			// Rows are stacked one cell apart downward, keeping the prefab's x, before Reposition
			// lays them out.
			gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, num * (float)num2 * -1f, -10f);
			InviteRewardSlotController component = gameObject.GetComponent<InviteRewardSlotController>();
			component.setInviteReward(current);
			num2++;
		}
		this.lineRewardGrid.Reposition();
	}

	public void LoginWithLine()
	{
		MainDataManager.GetFirebaseManager().B(null, false);
	}

	private void setInviteStatus()
	{
		if (inviteStatusLabel != null)
		{
			string text = A.MR.B("초대 현황: _CURRENT_/_MAX_");
			int num = 0;
			int num2 = 0;
			List<A.RNB> rEWARD_INFOList = MainDataManager.GetStageManager().getInviteRewardInfoList();
			foreach (A.RNB current in rEWARD_INFOList)
			{
				// The max is the largest INVITE_CNT among the rewards, or 0 with none.
				num2 = Mathf.Max(current.INVITE_CNT, num2);
			}
			num = MainDataManager.GetFriendManager().gea();
			// Counts above the max show as "max+": with max 10, a count of 7 gives "7/10" and 12
			// gives "10+/10".
			string text2 = (num <= num2) ? Mathf.Min(num, num2).ToString() : (num2 + "+");
			inviteStatusLabel.text = text.Replace("_CURRENT_", text2).Replace("_MAX_", num2.ToString("n0"));
		}
	}

	public void refreshInviteStatus()
	{
		// Only the label is refreshed; the friend list is left as it is.
		MainDataManager.GetFriendManager().B(delegate(List<string> invitedList)
		{
			setInviteStatus();
		});
	}
}
