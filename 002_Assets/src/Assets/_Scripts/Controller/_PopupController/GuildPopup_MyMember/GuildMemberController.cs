/*
 * Fills one guild member row from a member record and runs that row's ban and visit actions.
 * setMemberInfo must run first, because it stores the record that banMember and visitMemberLobby
 * read later. It also decides which buttons the row shows. Banning asks for confirmation, then
 * calls K with _banMember as the callback, and on success reloads the popup through its
 * loadGuildMemberList message. Visiting stores the target user and the "GUILD" route, requests
 * that user's defence team, and leaves for LoadingScene once showDefenceTeam is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using A;
using GameCore;

public class GuildMemberController : MonoBehaviour
{

    public UITexture UserImgTexture;
    public UILabel UserNameLabel;
    public UILabel RankingLabel;
    public UILabel MemberTypeLabel;
    public UILabel DonationLabel;
    public UILabel PointLabel;
    public GameObject VisitBtnLayer;
    public GameObject DeleteBtnLayer;
    public GameObject TransferBtnLayer;

    private A.GNB memberInfo;

    void Start()
    {

    }

	void Update () {
	
	}

    public void setMemberInfo(A.GNB memberInfo) {

	    this.memberInfo = memberInfo;
	    FQ.B(UserImgTexture, memberInfo.IMG_URL, true);
	    UserNameLabel.text = memberInfo.USER_NAME;
	    // USER_RANKING comes from GuildMemberListController.lateMemberDraw, which sets it before
	    // this call, so members with equal scores show the same rank.
	    RankingLabel.text = Localizer.Translate("_RANKING_위").Replace ("_RANKING_", memberInfo.USER_RANKING.ToString ());
	    MemberTypeLabel.text = memberInfo.GRADE == "MASTER" ? Localizer.Translate("마스터") : Localizer.Translate("멤버");
	    // The "/700" after each weekly value is fixed text and is not derived from any data here.
	    DonationLabel.text = memberInfo.DONATION_WEEKLY + "/700";
	    PointLabel.text = memberInfo.POINT_WEEKLY + "/700";

	    A.DNB gInfo = MainDataManager.GetDropManager().gep();
	    UserInfo uInfo = MainDataManager.instance.getUserInfo();

	    if(DeleteBtnLayer != null) {
	        // Only the guild master sees the delete button, and only on another member of the same
	        // guild. For example, with master seq 5 viewing member seq 8 of the same guild, it
	        // shows; on the master's own row it hides. A null guild record hides it, while uInfo
	        // is read with no null check.
	        DeleteBtnLayer.SetActive(gInfo != null && gInfo.MASTER_USER_SEQ == uInfo.USER_SEQ && gInfo.MASTER_USER_SEQ != memberInfo.USER_SEQ && memberInfo.GUILD_SEQ == gInfo.GUILD_SEQ);
	    }

        if (VisitBtnLayer != null) {
            // Every row except the viewer's own can be visited.
            VisitBtnLayer.SetActive(memberInfo.USER_SEQ != MainDataManager.instance.getUserInfo().USER_SEQ);
        }
	}

    void banMember() {
        GameObject.Find ("00_Common").GetComponent<MainViewController> ().confirm (Localizer.Translate("[_USER_NAME_]님을 길드에서 탈퇴 시키겠습니까?").Replace("_USER_NAME_", memberInfo.USER_NAME), ()=>{
	        // This runs only after the user confirms, and it uses the record stored by
	        // setMemberInfo.
	        MainDataManager.GetDropManager().K(memberInfo.GUILD_SEQ, memberInfo.USER_SEQ, _banMember);
		});
    }

    void _banMember(A.VLB ret) {
        if (ret.RESULT) {
			GameObject.Find ("00_Common").GetComponent<MainViewController> ().alert (Localizer.Translate("[_USER_NAME_]님을 길드에서 탈퇴 시켰습니다.").Replace("_USER_NAME_", memberInfo.USER_NAME), ()=>{
	            // Reloading the list destroys every slot, including this one, so nothing in this
	            // row should be used after this message.
	            GameObject.Find ("10_Guild/Popup_MyMember").SendMessage("loadGuildMemberList");
			},0f);
        } else {
			GameObject.Find ("00_Common").GetComponent<MainViewController> ().alert (Localizer.Translate("서버 작업 중 오류가 발생했습니다. 잠시 후 다시 시도해주세요."));
        }
    }

    void visitMemberLobby() {

		MainDataManager.GetFriendManager().setTargetUser(memberInfo.USER_SEQ);
		MainDataManager.GetFriendManager().setRoute("GUILD");

	    MainDataManager.GetLeagueManager().requestGetDefenceTeam(memberInfo.USER_SEQ, showDefenceTeam);
    }

    public void showDefenceTeam(List<UnitInfo> defenceList) {

        // The team setting has to be stored before LoadLevel, because the current scene is torn
        // down by the load.
        MainDataManager.GetLeagueManager().setTeams("WORLDMAP_BUDDY");

        Application.LoadLevel("LoadingScene");
    }

}
