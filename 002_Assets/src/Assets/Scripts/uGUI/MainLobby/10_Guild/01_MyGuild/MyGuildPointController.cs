/*
 * Shows the signed-in user's own guild standing, their daily and weekly point and donation
 * progress, and the button layers their role allows. It also runs the donate, cancel, quit,
 * delete, transfer and invite actions. Each enable fetches the user's GNB record through
 * getMyGuildUserInfo, and setGuildUserInfo stores it. The action methods read its STATUS, GRADE
 * and DONATION_DAILY, so they depend on that fetch having returned. Server actions confirm through
 * the common MainViewController before calling MainDataManager.
 */
using UnityEngine;
using A;
using GameCore;

public class MyGuildPointController : MonoBehaviour {

	public GameObject	MasterBtnLayer;
	public GameObject	MemberBtnLayer;
	public GameObject	CancelBtnLayer;
	public GameObject	DeleteBtnLayer;
	public GameObject	TransferMemberLayer;
	public GameObject	GuildInviteFriendLayer;
	public GameObject	GuildInviteRequestLayer;
	public UILabel		UserNameLabel;
	public UILabel		UserDescriptionLabel;
	public UILabel		PointDailyLabel;
	public UISlider		PointDailySlider;
	public UILabel		PointWeeklyLabel;
	public UISlider		PointWeeklySlider;
	public UILabel		DonationDailyLabel;
	public UISlider		DonationDailySlider;
	public UILabel		DonationWeeklyLabel;
	public UISlider		DonationWeeklySlider;
	public UILabel		GoldDonationCostLabel;
	public UILabel		GemDonationCostLabel;

	/// <summary>
	/// Null until the first getMyGuildUserInfo callback; it is replaced on each enable and after
	/// each donation.
	/// </summary>
	private GNB	guildUserInfo;

	// Use this for initialization
	void Start () {
		// Donation costs come from the fixed data table. The gold cost is grouped by thousands, so
		// 1500 shows as 1,500 under a comma-grouping culture.
		GoldDonationCostLabel.text = string.Format("{0:#,0}",MainDataManager.instance.getFixedDataTable().guildDonateGold);
		GemDonationCostLabel.text = MainDataManager.instance.getFixedDataTable().guildDonateGem.ToString();
	}

	/// <summary>
	/// The points load in OnEnable rather than Start, so reopening the panel fetches them again
	/// each time.
	/// </summary>
	void OnEnable() {
		loadGuildPoint ();
	}

	private void loadGuildPoint() {
		MainDataManager.instance.getMyGuildUserInfo (this.setGuildUserInfo);
	}
	
	private void setGuildUserInfo(GNB guildUserInfo) {
		this.guildUserInfo = guildUserInfo;
		UserLoginInfo userInfo = MainDataManager.instance.getRecvFBS();
		
		this.UserNameLabel.text = userInfo.USER_NAME;
		
		// A MASTER sees the delete layer instead of the master layer only when MEMBER_CNT is 1.
		// Everyone else sees the cancel layer while STATUS is APPLY and the member layer
		// otherwise.
		if (guildUserInfo.GRADE == "MASTER") {
			this.MemberBtnLayer.SetActive(false);
			this.CancelBtnLayer.SetActive(false);

			if (guildUserInfo.MEMBER_CNT == 1) {
				this.MasterBtnLayer.SetActive(false);
				this.DeleteBtnLayer.SetActive(true);
			}else{
				this.MasterBtnLayer.SetActive(true);
				this.DeleteBtnLayer.SetActive(false);
			}

			this.UserDescriptionLabel.text = Localizer.Translate("길드 마스터");
		} else {
			this.MasterBtnLayer.SetActive(false);
			this.DeleteBtnLayer.SetActive(false);

			if (guildUserInfo.STATUS == "APPLY") {
				this.MemberBtnLayer.SetActive(false);
				this.CancelBtnLayer.SetActive(true);
				
				this.UserDescriptionLabel.text = Localizer.Translate("가입 신청 중입니다.");
			} else {
				this.MemberBtnLayer.SetActive(true);
				this.CancelBtnLayer.SetActive(false);
				
				this.UserDescriptionLabel.text = Localizer.Translate("멤버랭킹 _USER_RANKING_위").Replace("_USER_RANKING_", guildUserInfo.USER_RANKING.ToString());
			}
		}
		
		this.PointDailyLabel.text = guildUserInfo.POINT_DAILY + "/100";
		// Dividing by a float turns a count into a slider fraction: 40 daily points give 0.4, and
		// 350 weekly points give 0.5. Integer division would give 0 for both.
		this.PointDailySlider.sliderValue = guildUserInfo.POINT_DAILY / 100.0f;
		this.PointWeeklyLabel.text = guildUserInfo.POINT_WEEKLY + "/700";
		this.PointWeeklySlider.sliderValue = guildUserInfo.POINT_WEEKLY / 700.0f;
		
		this.DonationDailyLabel.text = guildUserInfo.DONATION_DAILY + "/100";
		this.DonationDailySlider.sliderValue = guildUserInfo.DONATION_DAILY / 100.0f;
		this.DonationWeeklyLabel.text = guildUserInfo.DONATION_WEEKLY + "/700";
		this.DonationWeeklySlider.sliderValue = guildUserInfo.DONATION_WEEKLY / 700.0f;
	}
	
	public void DonateGem() {
		// Both donation paths reject three cases before asking for confirmation: a user whose
		// STATUS is still APPLY, a user whose DONATION_DAILY has reached 100, and a user short of
		// the fixed cost.
		if (guildUserInfo.STATUS == "APPLY") {
			GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().alert (Localizer.Translate("가입 신청 중에는 기부할 수 없습니다."));
			return;
		}
		
		// The cap of 100 matches the daily donation slider's maximum, so a full bar means no
		// further donation that day.
		if (guildUserInfo.DONATION_DAILY >= 100) {
			GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().alert (Localizer.Translate("오늘은 더 이상 기부를 할 수 없습니다."));
			return;
		}
		
		UserInfo userAsset = MainDataManager.instance.getUserInfo ();

		// The cost is checked against the fixed table before confirming. The donation call itself
		// takes only a callback, so the table value is also the amount shown in the prompt.
		if (userAsset.GEM < MainDataManager.instance.getFixedDataTable().guildDonateGem) {
			GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().alert (Localizer.Translate("기부하기 위한 보석이 부족합니다."));
			return;
		}
		
		GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().confirm (Localizer.Translate("보석 _GEM_개를 기부하시겠습니까?").Replace("_GEM_", MainDataManager.instance.getFixedDataTable().guildDonateGem.ToString()), delegate() {
			MainDataManager.instance.memberGuildDonate (this.cbDonate);
		});
	}

	public void DonateGold() {
		if (guildUserInfo.STATUS == "APPLY") {
			GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().alert (Localizer.Translate("가입 신청 중에는 기부할 수 없습니다."));
			return;
		}
		
		if (guildUserInfo.DONATION_DAILY >= 100) {
			GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().alert (Localizer.Translate("오늘은 더 이상 기부를 할 수 없습니다."));
			return;
		}
		
		UserInfo userAsset = MainDataManager.instance.getUserInfo ();
		
		if (userAsset.GOLD < MainDataManager.instance.getFixedDataTable().guildDonateGold) {
			GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().alert (Localizer.Translate("기부하기 위한 골드가 부족합니다."));
			return;
		}
		
		GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().confirm (Localizer.Translate("_GOLD_골드를 기부하시겠습니까?").Replace("_GOLD_", string.Format("{0:#,0}",MainDataManager.instance.getFixedDataTable().guildDonateGold)), delegate() {
			MainDataManager.instance.memberGuildDonateByGold (this.cbDonate);
		});
	}
	
	private void cbDonate(VLB ret) {
		// The same refresh runs whether or not ret.RESULT is set. requestTicketUpdate is called,
		// this panel refetches its record, and loadGuildInfo is sent to every component on this
		// GameObject.
		MainDataManager.instance.requestTicketUpdate ();
		
		loadGuildPoint ();
		this.gameObject.SendMessage ("loadGuildInfo");
	}

	private void confirmCancel() {
		GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().confirm (Localizer.Translate("길드 가입 신청을 취소하시겠습니까?"), this.cancelApply);
	}

	private void cancelApply() {
		MainDataManager.instance.memberGuildCancel (this._cancelApply);
	}
	
	private void _cancelApply(VLB ret) {
		if (ret.RESULT) {
			GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().alert (Localizer.Translate("길드 가입 신청을 취소했습니다."), () => {
				// Sends LoadGuildInfo, the same name as MyGuildController's guild fetch, to the
				// object found by RR.B for 10_Guild/01_MyGuild. Quit and delete do the same after
				// success.
				RR.B("10_Guild/01_MyGuild").SendMessage("LoadGuildInfo");
			});
		} else {
			GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().alert (Localizer.Translate("신청 취소 중 오류가 발생했습니다. 잠시 후 다시 시도하세요."));
		}
	}

	private void quitMember() {
		GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().confirm (Localizer.Translate("길드에서 탈퇴하시겠습니까?"), delegate() {
			MainDataManager.instance.memberGuildQuit (this._quitMember);
		});
	}
	
	private void _quitMember(VLB ret) {
		if (ret.RESULT) {
			GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().alert (Localizer.Translate("길드 탈퇴를 완료했습니다."), () => {
				RR.B("10_Guild/01_MyGuild").SendMessage("LoadGuildInfo");
			});
		} else {
			GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().alert (Localizer.Translate("길드 탈퇴 중 오류가 발생했습니다. 잠시 후 다시 시도하세요."));
		}
	}

	private void transferMaster() {
		this.TransferMemberLayer.SetActive (true);
		this.TransferMemberLayer.SendMessage ("showTransferMemberList");
	}

	private void deleteGuild() {
		GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().confirm (Localizer.Translate("현재 길드를 삭제 하시겠습니까?"), delegate() {
			MainDataManager.instance.deleteGuild (this._deleteGuild);
		});
	}
	
	private void _deleteGuild(VLB ret) {
		if (ret.RESULT) {
			GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().alert (Localizer.Translate("길드 삭제를 완료했습니다."), () => {
				RR.B("10_Guild/01_MyGuild").SendMessage("LoadGuildInfo");
			});
		} else {
			GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().alert (Localizer.Translate("길드 삭제 중 오류가 발생했습니다. 잠시 후 다시 시도하세요."));
		}
	}

	private void showInviteFriendList() {
		if (this.guildUserInfo.STATUS == "APPLY") {
			GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().alert (Localizer.Translate("가입 신청 중에는 친구 초대를 할 수 없습니다."));
		} else {
			this.GuildInviteFriendLayer.SetActive(true);
		}
	}

	private void showInviteRequestList() {
		// Only MASTER grade opens invite request management, whereas inviting friends only needs a
		// STATUS other than APPLY.
		if (this.guildUserInfo.GRADE != "MASTER") {
			GameObject.Find(NGUIPath.path_00_Common).GetComponent<MainViewController>().alert (Localizer.Translate("길드 초대 관리는 길드 마스터만 가능합니다."));
		} else {
			this.GuildInviteRequestLayer.SetActive(true);
		}
	}
}
