/*
 * Renders one guild member row in the master-transfer list and handles handing the master role to
 * that member or visiting their lobby. setMemberInfo stores the GNB record that both actions later
 * read.
 */
using UnityEngine;
using System.Collections.Generic;
using A;
using GameCore;

public class GuildTransferMemberController : MonoBehaviour {

	public UITexture	UserImgTexture;
	public UILabel		UserNameLabel;
	public UILabel		RankingLabel;
	public UILabel		DonationLabel;
	public UILabel		PointLabel;
	public GameObject 	TransferBtnLayer;
	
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
		this.RankingLabel.text = Localizer.Translate("_USER_RANKING_위").Replace("_USER_RANKING_", memberInfo.USER_RANKING.ToString());
		// Weekly donation and weekly points are shown against a fixed 700; for example, 250
		// becomes 250/700.
		this.DonationLabel.text = memberInfo.DONATION_WEEKLY + "/700";
		this.PointLabel.text = memberInfo.POINT_WEEKLY + "/700";
	}
	
	private void transferMaster() {
		GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().confirm (Localizer.Translate("[_USER_NAME_]님에게 길드 마스터 권한을 이양하시겠습니까?").Replace("_USER_NAME_", memberInfo.USER_NAME), delegate() {
			MainDataManager.instance.transferGuildMaster (memberInfo.GUILD_SEQ, memberInfo.USER_SEQ, this._transferMaster);
		});
	}
	
	private void _transferMaster(VLB ret) {
		if (ret.RESULT) {
			GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().alert(Localizer.Translate("[_USER_NAME_]님이 길드 마스터가 되었습니다.").Replace("_USER_NAME_", memberInfo.USER_NAME), () => {
				// On success, the object found by RR.B for 10_Guild/01_MyGuild/01_Enabled is asked
				// to reload guild info and guild points, and then the transfer popup is hidden.
				RR.B("10_Guild/01_MyGuild/01_Enabled").SendMessage("loadGuildInfo");
				RR.B("10_Guild/01_MyGuild/01_Enabled").SendMessage("loadGuildPoint");
				RR.B("10_Guild/Popup_TransferMember").SetActive(false);
			});
		} else {
			GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().alert(Localizer.Translate("서버 작업 중 오류가 발생했습니다. 잠시 후 다시 시도해주세요."));
		}
	}

	private void visitMemberLobby() {
		MainDataManager.instance.setTargetUserSeq(memberInfo.USER_SEQ);
		MainDataManager.instance.setLobby("GUILD");
		// Same visit flow as the join request row: the target user and lobby are set, then the
		// defence team callback only changes scene.
		MainDataManager.instance.getDefenceTeam(memberInfo.USER_SEQ, this.showDefenceTeam);
	}
	
	public void showDefenceTeam(List<UnitInfo> defenceList){
		MainDataManager.instance.setBeforeScene("WORLDMAP_BUDDY");
		MainDataManager.gotoScene ("LoadingScene");
	}
}
