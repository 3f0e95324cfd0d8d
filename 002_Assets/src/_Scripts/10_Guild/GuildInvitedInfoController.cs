/*
 * Fills one row in the list of guilds that invited the current user and handles accepting or
 * rejecting that invite. setGuildInfo stores the guild record that both actions read later and
 * fills the emblem, ranking, master, inviter and days-left labels. Each action opens a confirm
 * dialog first and then sends the request. Both result callbacks call getInvitedGuild. A
 * successful reject destroys this row and asks the list to reposition; a successful accept hides
 * the invited list and switches the guild screen to the user's guild.
 */
using System;
using UnityEngine;
using A;

public class GuildInvitedInfoController : MonoBehaviour
{
	public UISprite EmblemSprite;
	public UILabel GuildNameLabel;
	public UILabel RankingLabel;
	public UILabel MasterNameLabel;
	public UILabel InviterNameLabel;
	public UILabel LeftDayLabel;

	private A.ENB guildInfo;

	public void setGuildInfo(A.ENB guildInfo) {
		this.guildInfo = guildInfo;

		// The sprite name is built from EMBLEM, so an emblem of 3 gives GuildEmblem_3.
		EmblemSprite.spriteName = "GuildEmblem_" + guildInfo.EMBLEM;
		GuildNameLabel.text = guildInfo.GUILD_NAME;
		RankingLabel.text = MR.B("_RANKING_위 / _POINT_점")
				.Replace("_RANKING_", guildInfo.RANKING.ToString())
				.Replace("_POINT_", guildInfo.POINT.ToString());
		MasterNameLabel.text = MR.B("마스터 : _MASTER_NAME_").Replace("_MASTER_NAME_", guildInfo.MASTER_NAME);
		InviterNameLabel.text = MR.B("초대 : _INVITER_NAME_").Replace("_INVITER_NAME_", guildInfo.INVITER_NAME);

		int diffDay = MainDataManager.instance.getDiffDays(guildInfo.CURRENT_AT, guildInfo.INVITE_AT);
		// Days left out of 7 since INVITE_AT: 2 days elapsed leaves 5. Seven or more days elapsed
		// leaves 0 or less, which picks the fixed "today" text.
		diffDay = 7 - diffDay;
		LeftDayLabel.text = diffDay > 0 ? MR.B("만료 : _DAYS_일 전").Replace("_DAYS_", diffDay.ToString()) : MR.B("만료 : 오늘");
	}

	private void rejectInvite() {
		GameObject.Find("00_Common").GetComponent<MainViewController>().confirm("[" + guildInfo.GUILD_NAME + "] " + MR.B("길드 가입 요청을 거절하시겠습니까?"), delegate() {
			MainDataManager.instance.rejectInvitedGuild(guildInfo.GUILD_SEQ, _rejectInvite);
		});
	}

	private void _rejectInvite(VLB ret) {
		if(ret.RESULT) {
			Destroy(this.gameObject);
			// RepositionGrid on the invited list closes the gap left by this row.
			GameObject.Find("10_Guild/Popup_InvitedGuild").SendMessage("RepositionGrid");
		} else {
			GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MR.B("서버 작업 중 오류가 발생했습니다. 잠시 후 다시 시도하세요."));
		}

		MainDataManager.instance.getInvitedGuild();
	}

	private void acceptInvite() {
		GameObject.Find("00_Common").GetComponent<MainViewController>().confirm("[" + guildInfo.GUILD_NAME + "] " +  MR.B("길드 가입 요청을 수락하시겠습니까?"), delegate() {
			MainDataManager.instance.acceptInvitedGuild(guildInfo.GUILD_SEQ, _acceptInvite);
		});
	}

	private void _acceptInvite(VLB ret) {
		// Called before the result is checked, so it runs after a success and after every failure.
		MainDataManager.instance.getInvitedGuild();
	
		if(ret.RESULT) {
			GameObject.Find("10_Guild/Popup_InvitedGuild").SetActive(false);
			// GameObject.Find returns only active objects, so the later lookups under 01_MyGuild
			// rely on those objects being active by the time they run.
			GameObject.Find("10_Guild").SendMessage("showMyGuild");
			GameObject.Find("10_Guild/01_MyGuild").SendMessage("showGuildInfo");
			GameObject.Find("10_Guild/01_MyGuild/01_Enabled").SendMessage("loadGuildInfo");
			GameObject.Find("10_Guild/01_MyGuild/01_Enabled").SendMessage("loadGuildPoint");
			GameObject.Find("10_Guild/Tab/01_Button_MyGuild").GetComponent<UICheckbox>().isChecked = true;
		} else if(ret.RESULT_CODE == "OVER_MEMBER") {
			GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MR.B("길드 멤버가 50명을 넘어 더이상 길드 가입을 허용할 수 없습니다."));
		} else {
			GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MR.B("서버 작업 중 오류가 발생했습니다. 잠시 후 다시 시도하세요."));
		}
	}
}
