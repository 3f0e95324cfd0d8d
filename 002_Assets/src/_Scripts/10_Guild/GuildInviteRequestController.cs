/*
 * Fills one invite-request slot, lets the guild master accept or reject the request, and offers a
 * visit to the requested member's lobby. setMemberInfo stores the request record that every later
 * action reads. It shows the reject and accept layers only when the logged-in user is the guild
 * master. Accept and reject each open a confirm dialog, then send the record's GUILD_SEQ and
 * USER_SEQ. On success an alert opens, and closing it refreshes the request list object, which is
 * found by its scene path and called through SendMessage. The visit button is hidden when the
 * record's USER_SEQ is the logged-in user's.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using A;
using Util;

public class GuildInviteRequestController : MonoBehaviour {

	public UITexture UserImgTexture;
	public UILabel UserNameLabel;
	public UILabel HonorLabel;
	public UILabel LastLoginLabel;
	public UILabel InviteUserNameLabel;
	public GameObject RejectLayer;
	public GameObject AcceptLayer;
	public GameObject VisitBtnLayer;

	private GNB memberInfo;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setMemberInfo(GNB memberInfo) {
		this.memberInfo = memberInfo;

		UIHelper.SetImageFrom(UserImgTexture, memberInfo.IMG_URL);
		UserNameLabel.text = memberInfo.USER_NAME;
		HonorLabel.text = memberInfo.HONOR.ToString();
		int diffDay = MainDataManager.instance.getDiffDays(memberInfo.CURRENT_AT, memberInfo.LAST_LOGIN_AT);
		LastLoginLabel.text = diffDay > 0 ? MR.B("최종 접속 _DAYS_일 전").Replace("_DAYS_", diffDay.ToString()) : MR.B("최종 접속 오늘");
		InviteUserNameLabel.text = "초대 : " + memberInfo.INVITE_USER_NAME;

		DNB guildInfo = MainDataManager.instance.getMyGuildWithNotifyData();
		UserLoginInfo userData = MainDataManager.instance.getRecvFBS ();
		
		// Both layers follow the same master check, so a non-master sees neither button.
		RejectLayer.SetActive(guildInfo.MASTER_USER_SEQ == userData.USER_SEQ);
		AcceptLayer.SetActive(guildInfo.MASTER_USER_SEQ == userData.USER_SEQ);	
		
		if(VisitBtnLayer != null) {
			VisitBtnLayer.SetActive(memberInfo.USER_SEQ == MainDataManager.instance.getRecvFBS().USER_SEQ ? false : true);
		}
	}
	
	private void rejectApply() {
		GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(MR.B("[_USER_NAME_]님의 길드 초대 요청을 거절 하겠습니까?").Replace("_USER_NAME_", memberInfo.USER_NAME), delegate() {
			MainDataManager.instance.rejectInviteGuild(memberInfo.GUILD_SEQ, memberInfo.USER_SEQ, _rejectApply);
		});
	}
	
	private void _rejectApply(VLB ret) {
		if(ret.RESULT) {
			// The alert's delegate runs reloadRequestList after the rejection succeeds.
			GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MR.B("[_USER_NAME_]님의 길드 초대 요청을 거절했습니다.").Replace("_USER_NAME_",memberInfo.USER_NAME), delegate() {
				reloadRequestList();
			} ,0);
		} else {
			GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MR.B("길드 초대 요청을 거절 중 오류가 발생했습니다. 잠시 후 다시 시도해주세요."));
		}
	}
	
	private void acceptApply() {
		GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(MR.B("[_USER_NAME_]님의 길드 초대를 허용 하겠습니까?").Replace("_USER_NAME_", memberInfo.USER_NAME), delegate() {
			MainDataManager.instance.acceptInviteGuild(memberInfo.GUILD_SEQ, memberInfo.USER_SEQ, _acceptApply);
		});
	}
	
	private void _acceptApply(VLB ret) {
		if(ret.RESULT) {
			GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MR.B("[_USER_NAME_]님의 길드 초대를 허용했습니다.").Replace("_USER_NAME_",memberInfo.USER_NAME), delegate() {		
				// Refreshes the count and the page at once; reloadRequestList does the same but
				// delays the page reload by half a second.
				GameObject.Find("10_Guild/Popup_InviteRequest").SendMessage("loadGuildReqMemberCnt");
				GameObject.Find("10_Guild/Popup_InviteRequest").SendMessage("loadGuildReqMemberList2");
			},0);
		} else {
			GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MR.B("길드 가입 처리 중 오류가 발생했습니다. 잠시 후 다시 이용해주세요."));
		}
	}

	private void visitMemberLobby() {
		MainDataManager.instance.setTargetUserSeq(memberInfo.USER_SEQ);
		MainDataManager.instance.setLobby("GUILD");
		long memberUserSeq = memberInfo.USER_SEQ;
		// The returned defence list is not used; showDefenceTeam only changes scene, relying on
		// the target user and lobby set above.
		MainDataManager.instance.getDefenceTeam(memberUserSeq, showDefenceTeam);
	}
	
	public void showDefenceTeam(List<UnitInfo> defenceList) {
		MainDataManager.instance.setBeforeScene("WORLDMAP_BUDDY");
		MainDataManager.ChangeScene("LoadingScene");
	}

	private void reloadRequestList() {
		GameObject.Find("10_Guild/Popup_InviteRequest").SendMessage("loadGuildReqMemberCnt");
		// SendMessage calls methods by name, so the targets can stay private on the receiving
		// object.
		GameExtensions.InvokeDelayed(this, () => GameObject.Find("10_Guild/Popup_InviteRequest").SendMessage("loadGuildReqMemberList2"), 0.5f);
	}
}
