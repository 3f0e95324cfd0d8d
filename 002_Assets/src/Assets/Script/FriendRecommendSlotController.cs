/*
 * Fills one recommended-friend slot from a friend record and handles its buttons. setFriendInfo
 * must run first, because visitFriendLobby, _requestFriend and inviteUser all read the stored
 * record fr. A friend request goes from a confirm dialog into _requestFriend, whose guard flag
 * blocks repeats until cbRequestFriend runs. On success the slot hides itself, the parent grid is
 * repositioned and the list controller found by name gets the requested user seq. Visiting a lobby
 * stores target and route on the friend manager, then switches to the loading scene from the
 * defence-team callback.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class FriendRecommendSlotController : MonoBehaviour
{
	public UILabel accountLvLabel;

	public UILabel friendNameLabel;

	public UILabel leaguePointLabel;

	public UITexture userImage;

	public GameObject onlineLayer;

	public GameObject offlineLayer;

	public UILabel latestLoginTimeLabel;

	/// <summary>
	/// Holds the last image URL handed to LoadTextureAlt.
	/// </summary>
	private string url = string.Empty;

	private int MINIMUM_FULL_COUNT = 5;

	/// <summary>
	/// Copied from fr when the request is sent, so requestFriendDone reports the user actually
	/// requested even if setFriendInfo later replaces fr.
	/// </summary>
	private long request_fr_user_seq;

	private A.ANB fr;

	/// <summary>
	/// True while a request is in flight; cbRequestFriend clears it on every result branch.
	/// </summary>
	private bool isProcessingRequestFriend;

	public void setFriendInfo(A.ANB friend)
	{
		this.fr = friend;

		if (this.accountLvLabel != null)
		{
			this.accountLvLabel.text = "LV" + friend.ACCOUNT_LV;
		}
		if (this.friendNameLabel != null)
		{
			this.friendNameLabel.text = friend.USER_NAME;
		}
		if (this.leaguePointLabel != null)
		{
			this.leaguePointLabel.text = friend.LEAGUE_POINT.ToString();
		}
		if (this.latestLoginTimeLabel != null)
		{
			// A num of 0 or below picks the same-day text; any positive num, e.g. 3, is written
			// into the _DAYS_ placeholder.
			int num = MainDataManager.GetFriendManager().calcLatestLogin(friend.CURRENT_AT, friend.LAST_LOGIN_AT);
			this.latestLoginTimeLabel.text = ((num <= 0) ? A.MR.B("최종 접속 오늘") : A.MR.B("최종 접속 _DAYS_일 전").Replace("_DAYS_", num.ToString()));
		}

		// userImage
		this.url = friend.IMG_URL;
		Util.GameExtensions.LoadTextureAlt(this.userImage, this.url);

		// Only LOGIN == 1 shows the online layer; any other value shows the offline layer.
		if (friend.LOGIN == 1)
		{
			if (this.onlineLayer != null)
			{
				this.onlineLayer.SetActive(true);
			}
			if (this.offlineLayer != null)
			{
				this.offlineLayer.SetActive(false);
			}
		}
		else
		{
			if (this.onlineLayer != null)
			{
				this.onlineLayer.SetActive(false);
			}
			if (this.offlineLayer != null)
			{
				this.offlineLayer.SetActive(true);
			}
		}
	}

	public void visitFriendLobby()
	{
		// Target user and route are stored on the friend manager before the request, since
		// showDefenceTeam does not pass fr along.
		MainDataManager.GetFriendManager().setTargetUser(this.fr.FR_USER_SEQ);
		MainDataManager.GetFriendManager().setRoute("KAKAO_FR_LIST");
		MainDataManager.GetLeagueManager().requestGetDefenceTeam(this.fr.FR_USER_SEQ, new A.EU.LS(this.showDefenceTeam));
	}

	/// <summary>
	/// defenceList is not read here; only the "WORLDMAP_BUDDY" team key is set before the scene
	/// change.
	/// </summary>
	public void showDefenceTeam(List<UnitInfo> defenceList)
	{
		MainDataManager.GetLeagueManager().setTeams("WORLDMAP_BUDDY");
		MainDataManager.gotoScene("LoadingScene");
	}

	public void requestFriend()
	{
		// _requestFriend is passed to the common MainViewController's confirm as its callback.
		GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(A.MR.B("친구 신청 하시겠습니까?"), new MainViewController.confirmCallBack(this._requestFriend));
	}

	public void _requestFriend()
	{
		// While the flag is set, a second call does nothing, so a double tap cannot send two
		// requests.
		if (!this.isProcessingRequestFriend)
		{
			this.isProcessingRequestFriend = true;
			this.request_fr_user_seq = this.fr.FR_USER_SEQ;
			MainDataManager.GetFriendManager().B(this.request_fr_user_seq, new A.MV.SU(this.cbRequestFriend));
		}
	}

	private void cbRequestFriend(A.VLB result)
	{
		string empty;
		if (result.RESULT)
		{
			empty = A.MR.B("친구 신청을 완료하였습니다.");

			// The slot is deactivated before repositionGrid runs, so the reposition sees it
			// already hidden.
			this.gameObject.SetActive(false);
			this.repositionGrid();
			this.requestFriendDone();
			// A successful result with code "ALREADY_BOTH" triggers one extra friend-manager call
			// with cbGetNewFriendStatus as callback.
			if (result.RESULT_CODE == "ALREADY_BOTH")
			{
				MainDataManager.GetFriendManager().B(new A.MV.QU(this.cbGetNewFriendStatus));
			}
		}
		else if (result.RESULT_CODE == "E_FRIEND_MAX_INGAME_FRIEND_COUNT")
		{
			empty = A.MR.B("더 이상 게임 친구를 맺을 수 없습니다. (최대 50명)");
		}
		else if (result.RESULT_CODE == "E_FRIEND_MAX_INGAME_TARGET_FRIEND_COUNT")
		{
			empty = A.MR.B("상대방이 더 이상 게임 친구를 맺을 수 없습니다. (최대 50명)");
		}
		else
		{
			empty = A.MR.B("친구 신청 중 오류가 발생하였습니다.");
		}
		// Cleared after every branch, so a failed request can be tried again.
		this.isProcessingRequestFriend = false;
		MainViewController.ToastAlert(empty);
	}


	public FriendRecommendSlotController()
	{
	}
	public delegate void _eventHandler(long user_seq);

	private FriendRecommendSlotController._eventHandler eh;

	/// <summary>
	/// The handler stored here is what inviteUser calls.
	/// </summary>
	public void setCallBack(FriendRecommendSlotController._eventHandler eh)
	{
		this.eh = eh;
	}

	public void inviteUser()
	{
		// With no handler set, inviteUser does nothing.
		long uSER_SEQ = this.fr.FR_USER_SEQ;
		if (this.eh != null)
		{
			this.eh(uSER_SEQ);
		}
	}

	private void requestFriendDone()
	{
		// Passes the seq saved at request time, not fr's current value.
		GameObject.Find("04_Buddy_Game_Recommend").GetComponent<FriendRecommendListController>().requestFriendDone(this.request_fr_user_seq);
	}

	private void cbGetNewFriendStatus(bool result)
	{
	}

	// 신청한 슬롯을 감춘 뒤 목록(부모 UIGrid)을 다시 배치한다
	private void repositionGrid()
	{
		// A slot whose parent has no UIGrid is left as it is.
		UIGrid grid = (this.transform.parent == null) ? null : this.transform.parent.GetComponent<UIGrid>();
		if (grid != null)
		{
			grid.Reposition();
		}
	}
}
