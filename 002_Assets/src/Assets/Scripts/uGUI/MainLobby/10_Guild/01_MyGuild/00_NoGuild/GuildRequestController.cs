/*
 * Renders one pending guild join request row and runs its reject, accept and visit actions.
 * setMemberInfo must run first, because it stores the GNB record that every later action reads for
 * the guild number, user number and the name shown in prompts. Reject and accept each ask for
 * confirmation through the common MainViewController, then call MainDataManager. On success they
 * show an alert, then ask the object found by RR.B for 10_Guild/Popup_MyMember to reload its
 * lists.
 */
using UnityEngine;
using System.Collections.Generic;
using A;
using GameCore;

public class GuildRequestController : MonoBehaviour {

	public UITexture	UserImgTexture;
	public UILabel		UserNameLabel;
	public UILabel		HonorLabel;
	public UILabel		LastLoginLabel;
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
		
		UIHelper.SetImageFrom( UserImgTexture, memberInfo.IMG_URL );
		
		this.UserNameLabel.text = memberInfo.USER_NAME;
		this.HonorLabel.text = memberInfo.HONOR.ToString();
		
		// getDiffDays gives the day gap between the record's current time and last login. For 3,
		// the label uses the days-ago text with _DAYS_ replaced by 3, while 0 or less falls
		// through to the today text.
		int lastLoginDays = MainDataManager.instance.getDiffDays(memberInfo.CURRENT_AT, memberInfo.LAST_LOGIN_AT);
		this.LastLoginLabel.text = (lastLoginDays > 0) ? Localizer.Translate("최종 접속 _DAYS_일 전").Replace("_DAYS_",lastLoginDays.ToString()) : Localizer.Translate("최종 접속 오늘");
		
		DNB myGuild = MainDataManager.instance.getMyGuild();
		UserLoginInfo userInfo = MainDataManager.instance.getRecvFBS();

		// Both action layers appear only when the signed-in user is the master of the stored
		// guild, so other members see the request without reject or accept controls.
		this.RejectLayer.SetActive (myGuild.MASTER_USER_SEQ == userInfo.USER_SEQ);
		this.AcceptLayer.SetActive (myGuild.MASTER_USER_SEQ == userInfo.USER_SEQ);

		// VisitBtnLayer may be unassigned; when present, it is hidden on the row for the signed-in
		// user's own record.
		if (VisitBtnLayer != null) {
			VisitBtnLayer.SetActive(memberInfo.USER_SEQ != MainDataManager.instance.getRecvFBS().USER_SEQ);
		}
	}
	
	private void rejectApply() {
		GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().confirm (Localizer.Translate("[_USER_NAME_]님의 길드 가입을 거절 하겠습니까?").Replace("_USER_NAME_", memberInfo.USER_NAME), delegate() {
			MainDataManager.instance.memberGuildReject (memberInfo.GUILD_SEQ, memberInfo.USER_SEQ, this._rejectApply);
		});
	}
	
	private void _rejectApply(VLB ret) {
		if (ret.RESULT) {
			GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().alert(Localizer.Translate("[_USER_NAME_]님의 길드 가입을 거절했습니다.").Replace("_USER_NAME_", memberInfo.USER_NAME), () => {
				RR.B("10_Guild/Popup_MyMember").SendMessage("loadGuildReqMemberList");
			});
		} else {
			GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().alert(Localizer.Translate("길드 가입 거절 중 오류가 발생했습니다. 잠시 후 다시 시도해주세요."));
		}
	}
	
	private void acceptApply() {
		GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().confirm (Localizer.Translate("[_USER_NAME_]님의 길드 가입을 허용 하겠습니까?").Replace("_USER_NAME_", memberInfo.USER_NAME), delegate() {
			MainDataManager.instance.memberGuildAccept (memberInfo.GUILD_SEQ, memberInfo.USER_SEQ, this._acceptApply);
		});
	}
	
	private void _acceptApply(VLB ret) {
		if (ret.RESULT) {
			GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().alert(Localizer.Translate("[_USER_NAME_]님의 길드 가입을 허용했습니다.").Replace("_USER_NAME_", memberInfo.USER_NAME), () => {
				// Accepting moves the user from the request list into the member list, so both
				// lists are reloaded, not just the request list as after a reject.
				RR.B("10_Guild/Popup_MyMember").SendMessage("loadGuildReqMemberList");
				RR.B("10_Guild/Popup_MyMember").SendMessage("loadGuildMemberList");
			});
		} else if (ret.RESULT_CODE == "OVER_MEMBER") {
			GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().alert(Localizer.Translate("길드 멤버가 50명을 넘어 더이상 길드 가입을 허용할 수 없습니다."));
		} else {
			GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().alert(Localizer.Translate("길드 가입 처리 중 오류가 발생했습니다. 잠시 후 다시 이용해주세요."));
		}
	}

	private void visitMemberLobby() {
		MainDataManager.instance.setTargetUserSeq(memberInfo.USER_SEQ);
		MainDataManager.instance.setLobby("GUILD");
		// The target user and lobby are set before the defence team request; the callback ignores
		// the returned list and only sets the before-scene and loads LoadingScene.
		MainDataManager.instance.getDefenceTeam(memberInfo.USER_SEQ, this.showDefenceTeam);
	}

	public void showDefenceTeam(List<UnitInfo> defenceList){
		MainDataManager.instance.setBeforeScene("WORLDMAP_BUDDY");
		MainDataManager.gotoScene ("LoadingScene");
	}
}
