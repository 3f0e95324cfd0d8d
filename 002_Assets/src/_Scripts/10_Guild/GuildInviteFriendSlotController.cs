/*
 * Fills one friend row in the guild invite list and handles that row's visit and invite buttons.
 * setFriendInfo must run first: it stores the friend record that the visit and invite methods read
 * later, fills the labels and turns on one of the invite buttons. Inviting runs as a chain.
 * inviteGuild opens a confirm dialog, and confirming calls _inviteGuild to send the request.
 * cbInviteGuild then updates the buttons and shows a toast. The dialog and toast wording depends
 * on whether the logged-in user is the guild master.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using A;

public class GuildInviteFriendSlotController : MonoBehaviour
{
	public UILabel honorLabel;
	public UILabel friendNameLabel;
	public UILabel latestLoginTimeLabel;
	public UITexture userImage;
	public GameObject btnInviteOn;
	public GameObject btnInviteOff;
	public GameObject btnInviteAlready;

	private UIPanel m_dragPannel = null;
	private Bounds m_desiredBounds;
	private string url = string.Empty;
	/// <summary>
	/// Friend record stored by setFriendInfo; visitFriendLobby and the invite chain read its
	/// FR_USER_SEQ and USER_NAME from here.
	/// </summary>
	private ANB fr;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void setFriendInfo(ANB friend) {
		this.fr = friend;

		if(honorLabel != null)
			honorLabel.text = friend.HONOR + string.Empty;

		if(friendNameLabel != null)
			friendNameLabel.text = friend.USER_NAME;

		if(latestLoginTimeLabel != null) {
			// Whole days between the record's CURRENT_AT and LAST_LOGIN_AT. A result of 0 or less
			// picks the fixed "today" text; otherwise the number replaces _DAYS_, so 3 days puts 3
			// in its place.
			int diffDay = MainDataManager.instance.getDiffDays(friend.CURRENT_AT, friend.LAST_LOGIN_AT);
			latestLoginTimeLabel.text = diffDay > 0 ? MR.B("최종 접속 _DAYS_일 전").Replace("_DAYS_", diffDay.ToString()) : MR.B("최종 접속 오늘");
		}

		url = friend.IMG_URL;
		UIHelper.SetImageFrom(userImage, url);

		// IS_INVITED equal to 1 shows the already-invited button; any other value shows the active
		// invite button.
		if(friend.IS_INVITED == 1) {
			if(btnInviteAlready != null) btnInviteAlready.SetActive(true);
		} else {
			if(btnInviteOn != null) btnInviteOn.SetActive(true);
		}
	}

	public void visitFriendLobby() {
		MainDataManager.instance.setTargetUserSeq(fr.FR_USER_SEQ);
		MainDataManager.instance.setLobby("GUILD");
		long memberUserSeq = fr.FR_USER_SEQ;
		// showDefenceTeam is the callback; it ignores the returned list and only changes scene,
		// relying on the target user and lobby set just above.
		MainDataManager.instance.getDefenceTeam(memberUserSeq, showDefenceTeam);
	}
	
	public void showDefenceTeam(List<UnitInfo> defenceList) {
		MainDataManager.instance.setBeforeScene("WORLDMAP_BUDDY");
		MainDataManager.ChangeScene("LoadingScene");
	}
	
	public void inviteGuild() {
		DNB guildInfo = MainDataManager.instance.getMyGuildWithNotifyData();
		UserLoginInfo userData = MainDataManager.instance.getRecvFBS ();
		// Compares the guild master with the logged-in user. Both branches confirm into
		// _inviteGuild, and only the message text differs.
		if (guildInfo.MASTER_USER_SEQ != userData.USER_SEQ) {
			GameObject.Find ("00_Common").GetComponent<MainViewController> ().confirm (MR.B("_USER_NAME_님을 길드마스터에게 초대 요청 하시겠습니까?").Replace ("_USER_NAME_", fr.USER_NAME), _inviteGuild);
		} else {
			GameObject.Find ("00_Common").GetComponent<MainViewController> ().confirm (MR.B("_USER_NAME_님을 길드에 초대하시겠습니까?").Replace ("_USER_NAME_", fr.USER_NAME), _inviteGuild);
		}
	}

	private void _inviteGuild() {
		DNB guildInfo = MainDataManager.instance.getMyGuildWithNotifyData();
		MainDataManager.instance.inviteGuild(guildInfo.GUILD_SEQ, fr.FR_USER_SEQ, cbInviteGuild);
	}
	
	private void cbInviteGuild(VLB result) {
		// On success the active invite button is swapped for the already-invited one, so the row
		// shows the new state without a reload.
		if(result.RESULT) {
			if(btnInviteOn != null) btnInviteOn.SetActive(false);
			if(btnInviteAlready != null) btnInviteAlready.SetActive(true);
			
			DNB guildInfo = MainDataManager.instance.getMyGuildWithNotifyData();
			UserLoginInfo userData = MainDataManager.instance.getRecvFBS ();
			if (guildInfo.MASTER_USER_SEQ != userData.USER_SEQ) {
				MainViewController.ToastAlert (MR.B("길드 마스터에게 초대 요청을 완료하였습니다."));
			} else {
				MainViewController.ToastAlert (MR.B("길드 초대를 완료하였습니다."));	
			}
		} else if(result.ALERT) {
			string msg = string.Empty;
			switch(result.RESULT_CODE) {
				case "E_GUILD_DAILY_INVITE":
					msg = MR.B("일일 친구 초대 횟수를 초과하였습니다.(최대 일 __CNT__회)").Replace("__CNT__", result.INT_VALUE.ToString());
					break;
				case "E_GUILD_APPLIED":
					msg = MR.B("이미 길드에 가입되었거나 가입 대기 중인 유저입니다.");
					break;
			}
			MainViewController.ToastAlert(msg);
		} else {
			MainViewController.ToastAlert(MR.B("길드 초대 중 오류가 발생했습니다."));
		}
	}
}
