/*
 * Drives one row of the friend list: setFriendInfo stores the friend record fr and fills labels,
 * avatar, presence layers and, when A.BR.isLineBuild() is true, the single visible gift or wake-up
 * button. The offlineLayer's child "Label" serves as a status line that several methods overwrite
 * with battle, inviting, refused, entered or offline text. Invite and battle states schedule
 * delayed checks that reach checkBattleStatus, which asks the friend manager for the friend's info
 * with setStatus as callback, so a row keeps rechecking every 10 seconds while the friend is in
 * battle. Gift, release and invite actions all read fr, so setFriendInfo must run before them.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class FriendSlotController : MonoBehaviour
{
	public UILabel accountLvLabel;

	public UILabel friendNameLabel;

	public UILabel leaguePointLabel;

	public UILabel latestLoginTimeLabel;

	public UITexture userImage;

	public GameObject onlineLayer;

	public GameObject offlineLayer;

	public GameObject btnGiftOn;

	public GameObject btnGiftOff;

	public GameObject btnGiftAlready;

	public GameObject btnWakeUp;

	public GameObject btnDelete;

	private string url = string.Empty;

	private int MINIMUM_FULL_COUNT = 5;

	/// <summary>
	/// True when the row offers wake-up instead of gift; also chooses the text shown by
	/// alreadyGift.
	/// </summary>
	private bool isWakeUpFriend;

	private UIPanel m_dragPannel;

	private Bounds m_desiredBounds;

	private A.ANB fr;

	/// <summary>
	/// Set by receivedInvite; _sendInvite checks it 5 seconds after sendInvite cleared it.
	/// </summary>
	private bool receivedInviteMsg;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void setFriendInfo(int frIndex, A.ANB friend)
	{
		this.setFriendInfo(frIndex, friend, false);
	}

	public void setFriendInfo(int frIndex, A.ANB friend, bool is_set_btn_wake_up)
	{
		// The caller's wake-up flag is forced back to false below when the friend's
		// IS_WAKE_UP_TARGET is 0.
		this.isWakeUpFriend = is_set_btn_wake_up;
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

		// A num of 0 or below gives the same-day text; a positive num such as 2 fills the _DAYS_
		// placeholder.
		int num = MainDataManager.GetFriendManager().calcLatestLogin(friend.CURRENT_AT, friend.LAST_LOGIN_AT);
		if (this.latestLoginTimeLabel != null)
		{
			this.latestLoginTimeLabel.text = ((num <= 0) ? A.MR.B("최종 접속 오늘") : A.MR.B("최종 접속 _DAYS_일 전").Replace("_DAYS_", num.ToString()));
		}

		// userImage
		this.url = friend.IMG_URL;
		Util.GameExtensions.LoadTexture(this.userImage, this.url);

		this.setStatus(friend);

		if (friend.IS_WAKE_UP_TARGET == 0)
		{
			this.isWakeUpFriend = false;
		}

		// The delete button shows only for friends whose ROUTE is "INGAME".
		Util.GameExtensions.SetActiveSafe(this.btnDelete, friend.ROUTE == "INGAME");

		// Buttons change only when isLineBuild is true. Examples: wake-up friend with
		// SENT_COMEBACK_MSG 1 gets btnGiftAlready, with 0 gets btnWakeUp; other friends with
		// SENT_GIFT 1 get btnGiftAlready, with 0 get btnGiftOn.
		if (A.BR.isLineBuild())
		{
			if (this.isWakeUpFriend)
			{
				if (friend.SENT_COMEBACK_MSG > 0)
				{
					if (this.btnGiftAlready != null)
					{
						this.setBtn(this.btnGiftAlready);
					}
				}
				else if (this.btnWakeUp != null)
				{
					this.setBtn(this.btnWakeUp);
				}
			}
			else if (friend.SENT_GIFT > 0)
			{
				if (this.btnGiftAlready != null)
				{
					this.setBtn(this.btnGiftAlready);
				}
			}
			else if (this.btnGiftOn != null)
			{
				this.setBtn(this.btnGiftOn);
			}
		}
	}

	/// <summary>
	/// Online and not in battle shows onlineLayer; online with B_STATUS "BATTLE" shows offlineLayer
	/// with battle text; any LOGIN other than 1 shows offlineLayer with offline text.
	/// </summary>
	private void setStatus(A.ANB friend)
	{
		if (friend.LOGIN == 1)
		{
			if (friend.B_STATUS == "BATTLE")
			{
				if (this.onlineLayer != null) this.onlineLayer.SetActive(false);
				if (this.offlineLayer != null)
				{
					this.offlineLayer.SetActive(true);
					this.offlineLayer.transform.FindChild("Label").GetComponent<UILabel>().text = A.MR.B("전투중");    // "Fighting";
					// The recheck is only scheduled when offlineLayer is set, so without it the
					// battle state is never refreshed.
					Util.GameExtensions.InvokeDelayed(this, new System.Action(this.checkBattleStatus), 10f);
				}
			}
			else
			{
				if (this.onlineLayer != null) this.onlineLayer.SetActive(true);
				if (this.offlineLayer != null) this.offlineLayer.SetActive(false);
			}
		}
		else
		{
			if (this.onlineLayer != null) this.onlineLayer.SetActive(false);
			if (this.offlineLayer != null)
			{
				this.offlineLayer.SetActive(true);
				this.offlineLayer.transform.FindChild("Label").GetComponent<UILabel>().text = A.MR.B("오프라인");  // "Offline";
			}
		}
	}

	public void setWaitStatus()
	{
		if (this.onlineLayer != null) this.onlineLayer.SetActive(false);
		if (this.offlineLayer != null)
		{
			this.offlineLayer.SetActive(true);
			this.offlineLayer.transform.FindChild("Label").GetComponent<UILabel>().text = A.MR.B("초대중...");    // "Inviting..."
			// After 10 seconds checkWait refreshes the status, unless setEnterStatus or
			// disableInvite has replaced the inviting text meanwhile.
			Util.GameExtensions.InvokeDelayed(this, new System.Action(this.checkWait), 10f);
		}
	}

	public void checkWait()
	{
		// Compares against the same text setWaitStatus wrote; any other label text means a newer
		// state already arrived, so nothing is refreshed.
		if (this.offlineLayer.transform.FindChild("Label").GetComponent<UILabel>().text == A.MR.B("초대중..."))  // "Inviting..."
			this.checkBattleStatus();
	}

	public void disableInvite()
	{
		if (this.onlineLayer != null) this.onlineLayer.SetActive(false);
		if (this.offlineLayer != null)
		{
			this.offlineLayer.SetActive(true);
			this.offlineLayer.transform.FindChild("Label").GetComponent<UILabel>().text = A.MR.B("입장불가");    // "Enterance impossible"
		}
	}

	public void setEnterStatus()
	{
		if (this.onlineLayer != null) this.onlineLayer.SetActive(false);
		if (this.offlineLayer != null)
		{
			this.offlineLayer.SetActive(true);
			this.offlineLayer.transform.FindChild("Label").GetComponent<UILabel>().text = A.MR.B("입장완료");    // "Entrance complete";
		}
	}

	public void receivedInvite()
	{
		this.receivedInviteMsg = true;
	}

	public void sendInvite()
	{
		this.receivedInviteMsg = false;
		// A receivedInvite call within the 5-second window suppresses the failure alert.
		Util.GameExtensions.InvokeDelayed(this, new System.Action(this._sendInvite), 5f);
	}

	private void _sendInvite()
	{
		if (!this.receivedInviteMsg)
		{
			GameObject.Find("00_Common").GetComponent<MainViewController>().alert(A.MR.B("_USER_NAME_님에게 초대 메세지 전달에 실패했습니다.").Replace("_USER_NAME_", this.fr.USER_NAME));
			// After the failure alert, a fresh status lookup replaces the inviting text.
			this.checkBattleStatus();
		}
	}

	public void checkBattleStatus()
	{
		// Uses setStatus as the callback.
		MainDataManager.GetFriendManager().getFriendInfo(this.fr.FR_USER_SEQ, new System.Action<A.ANB>(this.setStatus));
	}

	public void visitFriendLobby()
	{
		MainDataManager.GetFriendManager().setTargetUser(this.fr.FR_USER_SEQ);
		MainDataManager.GetFriendManager().setRoute("KAKAO_FR_LIST");
		long uSER_SEQ = this.fr.FR_USER_SEQ;
		MainDataManager.GetLeagueManager().requestGetDefenceTeam(uSER_SEQ, new A.EU.LS(this.showDefenceTeam));
	}

	public void showDefenceTeam(List<UnitInfo> defenceList)
	{
		MainDataManager.GetLeagueManager().setTeams("WORLDMAP_BUDDY");
		MainDataManager.gotoScene("LoadingScene");
	}

	public delegate void _eventHandler(long user_seq);

	private FriendSlotController._eventHandler eh;

	public void setCallBack(FriendSlotController._eventHandler eh)
	{
		this.eh = eh;
	}

	public void inviteUser()
	{
		// The label switches to inviting before the handler runs, which also starts the 10-second
		// checkWait timer.
		this.setWaitStatus();
		long uSER_SEQ = this.fr.FR_USER_SEQ;
		if (this.eh != null)
		{
			this.eh(uSER_SEQ);
		}
	}

	public void releaseFriend()
	{
		GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(A.MR.B("친구 해제하시겠습니까?"), new MainViewController.confirmCallBack(this._releaseFriend));
	}

	private void _releaseFriend()
	{
		// Passes fr's seq and "RELEASE", with cbReleaseFriend as callback.
		MainDataManager.GetFriendManager().releaseFriend(this.fr.FR_USER_SEQ, "RELEASE", new A.MV.SU(this.cbReleaseFriend));
	}

	private void cbReleaseFriend(A.VLB result)
	{
		string empty;
		if (result.RESULT)
		{
			empty = A.MR.B("친구 해제를 완료하였습니다.");
			// The row is hidden before the grid is repositioned, so the reposition sees it already
			// inactive.
			this.gameObject.SetActive(false);
			this.repositionGrid();
			// Calls setTotalLabel on the buddy list with -1 and this friend, only if that list
			// object exists.
			this.changeInviterCount();
		}
		else
		{
			empty = A.MR.B("친구 해제 중 오류가 발생하였습니다.");
		}
		MainViewController.ToastAlert(empty);
	}

	/// <summary>
	/// Shows only the passed button among the four and hides the rest; null fields are skipped, and
	/// passing null hides every assigned button.
	/// </summary>
	private void setBtn(GameObject btn)
	{
		if (this.btnGiftOn != null)
		{
			this.btnGiftOn.SetActive(this.btnGiftOn == btn);
		}
		if (this.btnGiftOff != null)
		{
			this.btnGiftOff.SetActive(this.btnGiftOff == btn);
		}
		if (this.btnGiftAlready != null)
		{
			this.btnGiftAlready.SetActive(this.btnGiftAlready == btn);
		}
		if (this.btnWakeUp != null)
		{
			this.btnWakeUp.SetActive(this.btnWakeUp == btn);
		}
	}

	public void giftGem()
	{
	}

	public void giftTicket()
	{
		// Queues this row's object and friend with "F_PT" and 1 on the friend manager before
		// sending.
		MainDataManager.GetFriendManager().addPendingQueue(base.gameObject, this.fr, "F_PT", 1);
		this._sendGift();
	}

	private void _sendGift()
	{
		// INGAME friends send directly through 01_Buddy_List; other routes go through
		// 01_2_LINE_Buddy_List after a confirm. If the needed list object is missing, nothing is
		// sent from here.
		if (this.fr.ROUTE == "INGAME")
		{
			if (GameObject.Find("01_Buddy_List") != null)
			{
				this.setGiftOnButton(false);
				GameObject.Find("01_Buddy_List").GetComponent<FriendListController>().sendGift();
			}
		}
		else if (GameObject.Find("01_2_LINE_Buddy_List") != null)
		{
			GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(A.MR.B("LINE으로 메시지가 발송됩니다. 우정포인트를 선물하시겠습니까?"), delegate
			{
				// The gift button is hidden only when the confirm callback runs.
				this.setGiftOnButton(false);
				GameObject.Find("01_2_LINE_Buddy_List").GetComponent<KakaoFriendListController>().sendGift();
			});
		}
	}

	public void wakeUp()
	{
	}

	private void _wakeUp()
	{
		MainDataManager.GetFriendManager().addPendingQueue(base.gameObject, this.fr);
		this._sendWakeUp();
	}

	private void _sendWakeUp()
	{
	}

	public void setButtonAlready()
	{
		// Setting SENT_GIFT makes a later initSendGiftBtn keep showing btnGiftAlready.
		this.fr.SENT_GIFT = 1;
		this.setBtn(this.btnGiftAlready);
	}

	public void initSendGiftBtn()
	{
		if (this.fr.SENT_GIFT > 0)
		{
			this.setBtn(this.btnGiftAlready);
		}
		else
		{
			this.setBtn(this.btnGiftOn);
		}
	}

	public void setGiftOnButton(bool is_active)
	{
		if (this.btnGiftOn != null)
		{
			this.btnGiftOn.SetActive(is_active);
		}
	}

	public void alreadyGift()
	{
		string text = "우정 포인트는 하루에 한 번만 보낼 수 있습니다.";
		// The text follows isWakeUpFriend as left by the last setFriendInfo.
		if (this.isWakeUpFriend)
		{
			text = "잠깨우기 메세지는 유저 당 하루에 한 번만 전송 가능합니다.";
		}
		MainViewController.ToastAlert(A.MR.B(text));
	}

	public void messageBlocked()
	{
		GameObject.Find("00_Common").GetComponent<MainViewController>().alert(A.MR.B("수신 차단 설정한 유저입니다."));
	}

	// 슬롯을 감춘 뒤 목록(부모 UIGrid)을 다시 배치한다
	private void repositionGrid()
	{
		UIGrid grid = (this.transform.parent == null) ? null : this.transform.parent.GetComponent<UIGrid>();
		if (grid != null)
		{
			grid.Reposition();
		}
	}

	private void changeInviterCount()
	{
		if (GameObject.Find("01_Buddy_List") != null)
		{
			// Looks the list object up a second time by name to call it.
			GameObject.Find("01_Buddy_List").GetComponent<FriendListController>().setTotalLabel(-1, this.fr);
		}
	}
}
