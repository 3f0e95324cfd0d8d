/*
 * Drives one row of the incoming-request list. It shows the requester's level, name, league
 * points, last login and online state, and lets the player visit their lobby, accept or reject.
 * Accept and reject each go through a confirmation dialog and a friend-manager request. On success
 * the row hides itself and calls setTotalLabel(-1, fr) on the FriendInviterListController of the
 * "03_Buddy_Game_Inviter" object, which keeps the list's count and paging in step. The friend
 * passed to setFriendInfo is stored in fr and used by every later action.
 */
using System.Collections.Generic;
using UnityEngine;
using GameCore;

public partial class FriendInviterSlotController : MonoBehaviour
{
	public UILabel accountLvLabel;

	public UILabel friendNameLabel;

	public UILabel leaguePointLabel;

	public UILabel latestLoginTimeLabel;

	public UITexture userImage;

	public GameObject onlineLayer;

	public GameObject offlineLayer;

	private A.ANB fr;

	/// <summary>
	/// Set while an accept request is in flight, so confirming twice cannot send it twice;
	/// cbRequestFriend clears it whatever the result.
	/// </summary>
	private bool isProcessingAcceptFriend;

	private string url = string.Empty;

	private int MINIMUM_FULL_COUNT = 5;

	public void setFriendInfo(A.ANB friend)
	{
		fr = friend;
		if (accountLvLabel != null)
		{
			accountLvLabel.text = "LV" + friend.ACCOUNT_LV + string.Empty;
		}
		if (friendNameLabel != null)
		{
			friendNameLabel.text = friend.USER_NAME;
		}
		if (leaguePointLabel != null)
		{
			leaguePointLabel.text = friend.LEAGUE_POINT + string.Empty;
		}
		if (latestLoginTimeLabel != null)
		{
			// calcLatestLogin yields a day count: 0 or less shows the today text, otherwise _DAYS_
			// is replaced by the number, for example 3.
			int num = MainDataManager.GetFriendManager().calcLatestLogin(friend.CURRENT_AT, friend.LAST_LOGIN_AT);
			latestLoginTimeLabel.text = ((num <= 0) ? Localizer.Translate("최종 접속 오늘") : Localizer.Translate("최종 접속 _DAYS_일 전").Replace("_DAYS_", num.ToString()));
		}
		url = friend.IMG_URL;
		userImage.LoadImage(url);
		// LOGIN equal to 1 shows the online layer; any other value shows the offline layer.
		if (friend.LOGIN == 1)
		{
			if (onlineLayer != null)
			{
				onlineLayer.SetActive(true);
			}
			if (offlineLayer != null)
			{
				offlineLayer.SetActive(false);
			}
		}
		else
		{
			if (onlineLayer != null)
			{
				onlineLayer.SetActive(false);
			}
			if (offlineLayer != null)
			{
				offlineLayer.SetActive(true);
			}
		}
	}

	public void visitFriendLobby()
	{
		// Target user and route are set before the request, so they are already in place when
		// showDefenceTeam loads the next scene; the returned list is not read there.
		MainDataManager.GetFriendManager().setTargetUser(fr.FR_USER_SEQ);
		MainDataManager.GetFriendManager().setRoute("KAKAO_FR_LIST");
		long friendUserSeq = fr.FR_USER_SEQ;
		MainDataManager.GetLeagueManager().requestGetDefenceTeam(friendUserSeq, showDefenceTeam);
	}

	public void showDefenceTeam(List<UnitInfo> defenceList)
	{
		MainDataManager.GetLeagueManager().setTeams("WORLDMAP_BUDDY");
		MainDataManager.LoadScene("LoadingScene");
	}

	public void acceptFriend()
	{
		GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(Localizer.Translate("친구 수락 하시겠습니까?\n수락할 경우 내 사진이 해당 친구에게 보여집니다."), _acceptFriend);
	}

	private void _acceptFriend()
	{
		if (!isProcessingAcceptFriend)
		{
			isProcessingAcceptFriend = true;
			MainDataManager.GetFriendManager().B(fr.FR_USER_SEQ, cbRequestFriend);
		}
	}

	private void cbRequestFriend(A.VLB result)
	{
		string text;
		if (result.RESULT)
		{
			text = Localizer.Translate("친구 수락을 완료하였습니다.");
			// Hides the row and repositions the grid before lowering the list count, because
			// changeInviterCount may append a slot pulled from the next page.
			base.gameObject.SetActive(false);
			repositionGrid();
			changeInviterCount();
			MainDataManager.GetFriendManager().B(new A.MV.QU(cbGetNewFriendStatus));
		}
		else if (result.RESULT_CODE == "E_FRIEND_MAX_INGAME_FRIEND_COUNT")
		{
			text = Localizer.Translate("더 이상 게임 친구를 맺을 수 없습니다. (최대 50명)");
		}
		else if (result.RESULT_CODE == "E_FRIEND_MAX_INGAME_TARGET_FRIEND_COUNT")
		{
			text = Localizer.Translate("상대방이 더 이상 게임 친구를 맺을 수 없습니다. (최대 50명)");
		}
		else
		{
			text = Localizer.Translate("친구 수락 중 오류가 발생하였습니다.");
		}
		// Reset on success and failure alike, so the player can try again after an error.
		isProcessingAcceptFriend = false;
		MainViewController.ToastAlert(text);
	}

	private void cbGetNewFriendStatus(bool result)
	{
		if (result)
		{
			// Only a true status makes the list tab's new-item marker run its check again.
			GameObject.Find("03_Buddy_Game_Inviter").GetComponent<FriendInviterListController>().friendListTabObject.GetComponent<BuddyListBtnNewController>().checkNew();
		}
	}

	public void rejectFriend()
	{
		GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(Localizer.Translate("친구 요청을 거절하시겠습니까?"), _rejectFriend);
	}

	private void _rejectFriend()
	{
		// Rejecting has no in-flight flag; the same hide, reposition and count steps follow a
		// successful reply.
		MainDataManager.GetFriendManager().releaseFriend(fr.FR_USER_SEQ, "REJECT", cbReleaseFriend);
	}

	private void cbReleaseFriend(A.VLB result)
	{
		string text;
		if (result.RESULT)
		{
			text = Localizer.Translate("친구 요청을 거절하였습니다.");
			base.gameObject.SetActive(false);
			repositionGrid();
			changeInviterCount();
		}
		else
		{
			text = Localizer.Translate("친구 요청 거절 중 오류가 발생하였습니다.");
		}
		MainViewController.ToastAlert(text);
	}

	private void changeInviterCount()
	{
		GameObject.Find("03_Buddy_Game_Inviter").GetComponent<FriendInviterListController>().setTotalLabel(-1, fr);
	}
}
