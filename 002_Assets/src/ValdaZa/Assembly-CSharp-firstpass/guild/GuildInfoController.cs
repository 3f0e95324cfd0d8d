/*
 * Fills the guild info popup each time it is enabled. loadGuildInfo asks the drop manager for the
 * guild record; setGuildInfo stores it in gi, passes it to the manager's B and fills the labels.
 * The HalfLeft child is hidden on the first enable until that data arrives. The guild master gets
 * an editable notice, master buttons and the request-type checkboxes, while other members get
 * read-only views. Notice and request-type edits go through a confirm dialog, a drop-manager
 * request and a callback that either updates the stored record or restores the previous display.
 */
using UnityEngine;
using System;
using GameCore;

public class GuildInfoController : MonoBehaviour 
{	
	public UISprite EmblemSprite;    	// 길드 엠블렘
	public UILabel GuildNameLabel;   	// 길드명
	public UILabel GuildLevelLabel;  	// 길드 레벨
	public UISlider GuildExpSlider;  	// 길드 경험치
	public UILabel GuildExpPercLabel;	// 길드 경험치 %
	public UILabel GuildPointLabel;  	// 길드 포인트
	public UILabel GuildMemberCntLabel;	// 길드원
	
	public UILabel GuildRemainGuildSkillPointLabel;	// 사용가능한 길드 스킬 포인트
	public UILabel SkillStageGoldLabel;				// 스테이지 시작보상 레벨
	public UILabel SkillGrowExpLabel;				// 길드원 상승치 증가
	public UILabel SkillHpLabel;					// HP 획득량 증가
	public UILabel SkillJobChangeGoldLabel;			// 직업도전 시작보상 증가
	public UILabel SkillEnchantGoldLabel;			// 마법부여 시작보상 증가
	public UILabel SkillUpgradeGoldLabel;			// 승급전 시작보상 증가
	
	public UILabel NoticeLabel;			// 공지사항
	public UIInput NoticeInput;			// 공지사항 인풋 창
	
	public UILabel MasterNameLabel;		// 마스터명
	
	public GameObject requestTypeLayer;		// 가입 신청 방법 레이어
	public UICheckbox checkboxRequestTypeAll;			// 가입 신청 방법 : 모두
	public UICheckbox checkboxRequestTypeInvite;		// 가입 신청 방법 : 초대 받은 사람만
	
	public GameObject MasterBtnLayer;	// 마스터 전용 버튼 레이어
	public GameObject MemberBtnLayer;	// 길드원 전용 버튼 레이어
	
	/// <summary>
	/// Guild record from the last successful setGuildInfo. It is null until then, and
	/// cbSubmitNotice updates its MAIN_NOTICE.
	/// </summary>
	private A.DNB gi;
	
	/// <summary>
	/// True only until the first OnEnable has hidden HalfLeft.
	/// </summary>
	private bool is_first = true;
	
	/// <summary>
	/// Carries the chosen type from the confirm dialog to cbSetRequestType, which copies it into
	/// the stored record on success.
	/// </summary>
	private string requestType = string.Empty;	// 변경할 requestType 임시로 저장
	
	void OnEnable()
	{
		if (is_first) 
		{
			// Hidden only on the first enable; setGuildInfo shows it again once the data is in.
			transform.gameObject.transform.FindChild("HalfLeft").gameObject.SetActive(false);
			is_first = false;
		}
		
		loadGuildInfo();
	}
	
	private void loadGuildInfo()
	{
		TODO.B("loadGuildInfo at GuildInfoController");
		MainDataManager.GetDropManager().B(setGuildInfo);
	}
	
	/// <summary>
	/// 받아온 길드정보를 팝업에 뿌려준다
	/// </summary>
	/// <param name="guildInfo">길드정보</param>
	private void setGuildInfo(A.DNB guildInfo)
	{		
		// A missing record or GUILD_SEQ 0 is treated as having no guild. The parent receives a
		// LoadGuildInfo message instead, and gi and the labels keep their previous state.
		if(guildInfo == null || guildInfo.GUILD_SEQ == 0)
		{
			gameObject.transform.parent.gameObject.SendMessage("LoadGuildInfo");
			return;
		}
		
		gi = guildInfo;
		
		// 맵파일 갱신
		MainDataManager.GetDropManager().B(guildInfo);
		
		EmblemSprite.spriteName = "GuildEmblem_" + guildInfo.EMBLEM;
		
		GuildNameLabel.text 		= guildInfo.GUILD_NAME;
		GuildLevelLabel.text 		= guildInfo.LEVEL.ToString();
		// EXP_PERC is a percentage and the slider takes 0..1, so 75 becomes 0.75.
		GuildExpSlider.sliderValue 	= guildInfo.EXP_PERC/100f;
		GuildExpPercLabel.text		= guildInfo.EXP_PERC.ToString() + "%";
		// The _RANKING_ and _POINT_ placeholders in the translated text are filled with the
		// guild's ranking and points.
		GuildPointLabel.text 		= Localizer.Translate("_RANKING_위 (_POINT_점)").Replace("_RANKING_", guildInfo.RANKING.ToString()).Replace("_POINT_", guildInfo.POINT.ToString());
		// The member count is shown against a fixed 50 written in the text.
		GuildMemberCntLabel.text 	= Localizer.Translate("길드원(_MEMBER_CNT_ / 50)").Replace("_MEMBER_CNT_", guildInfo.MEMBER_CNT.ToString());
		
		setGuildSkillLevel(guildInfo);
		MasterNameLabel.text = Localizer.Translate("마스터 : _MASTER_NAME_").Replace("_MASTER_NAME_", guildInfo.MASTER_NAME);		
		
		A.UserLoginInfo user_status = MainDataManager.GetEquipCharManager().gmq();
		
		// 길마일 경우 공지사항 변경 가능
		if(user_status.USER_SEQ == guildInfo.MASTER_USER_SEQ)
		{
			// Master view: the input is prefilled with the current notice, which SubmitNotice
			// later compares against.
			NoticeInput.text = guildInfo.MAIN_NOTICE;
			NoticeInput.gameObject.SetActive(true);
			NoticeLabel.gameObject.SetActive(false);
			
			MasterBtnLayer.SetActive(true);
			MemberBtnLayer.SetActive(false);
		}
		else
		{
			// Member view: the notice is read-only and the master buttons are hidden.
			NoticeLabel.text = guildInfo.MAIN_NOTICE;
			NoticeInput.gameObject.SetActive(false);
			NoticeLabel.gameObject.SetActive(true);
			
			MasterBtnLayer.SetActive(false);
			MemberBtnLayer.SetActive(true);
		}
		
		// 가입 신청 방법 : 길마만 설정 가능
		if(guildInfo.MASTER_USER_SEQ == MainDataManager.GetEquipCharManager().gmq().USER_SEQ)		
		{
			requestTypeLayer.SetActive(true);			
			// The request-type layer and its checkboxes exist only for the master, checked by the
			// same USER_SEQ comparison as above.
			setRequestType(guildInfo);
		}
		else
		{			
			requestTypeLayer.SetActive(false);
		}
				
		// Shown again once every label is filled.
		transform.gameObject.transform.FindChild("HalfLeft").gameObject.SetActive(true);
	}
	
	/// <summary>
	/// 가입 신청 방법 세팅
	/// </summary>
	/// <param name="gi">Guild info.</param>
	private void setRequestType(A.DNB gi)
	{		
		
		// Only the matching checkbox is set. A value other than ALL or INVITE changes neither
		// checkbox.
		if(gi.REQUEST_TYPE == "ALL")
		{
			if(checkboxRequestTypeAll != null) {
				checkboxRequestTypeAll.isChecked = true;
			}
		}
		else if(gi.REQUEST_TYPE == "INVITE")
		{
			if(checkboxRequestTypeInvite != null) {
				checkboxRequestTypeInvite.isChecked = true;
			}
		}
	}
	
	public void setGuildSkillLevel(A.DNB gi)
	{
		// gi.B() supplies the remaining skill points that fill the placeholder.
		GuildRemainGuildSkillPointLabel.text 	= Localizer.Translate("남은 POINT (_REMAIN_GUILD_SKILL_POINT_)").Replace("_REMAIN_GUILD_SKILL_POINT_", gi.B().ToString());
		SkillStageGoldLabel.text 			= gi.SKILL_STAGE_GOLD.ToString();
		SkillGrowExpLabel.text 				= gi.SKILL_GROW_EXP.ToString();
		SkillHpLabel.text 					= gi.SKILL_HP.ToString();
		SkillJobChangeGoldLabel.text 		= gi.SKILL_JOB_CHANGE_GOLD.ToString();
		SkillEnchantGoldLabel.text 			= gi.SKILL_ENCHANT_GOLD.ToString();
		SkillUpgradeGoldLabel.text 			= gi.SKILL_UPGRADE_GOLD.ToString(); 				
	}
	
	// 공지시항 수정
	public void SubmitNotice()
	{
		// Compares against the drop manager's current record rather than the gi field. Unchanged
		// text does nothing.
		A.DNB gi = MainDataManager.GetDropManager().gep();
		
		string new_noti = NoticeInput.text;
		
		if(gi.MAIN_NOTICE != new_noti)
		{
			GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(
				Localizer.Translate("[_NOTICE_]를 새로운 공지로 등록하시겠습니까?").Replace("_NOTICE_", new_noti), 
				delegate() {
					// Confirm sends the guild seq and the new text; cancel puts the old notice
					// back into the input.
					MainDataManager.GetDropManager().B(gi.GUILD_SEQ, new_noti, cbSubmitNotice);
				},
				delegate() {
					NoticeInput.text = gi.MAIN_NOTICE;
				}
			);
		}
	}
	
	private void cbSubmitNotice(A.VLB ret) 
	{	
		if(ret.RESULT)
		{
			GameObject.Find("00_Common").GetComponent<MainViewController>().alert(Localizer.Translate("새로운 공지가 등록되었습니다."));
			// The gi field keeps the submitted text as its notice.
			gi.MAIN_NOTICE = NoticeInput.text;
		}
		else if(ret.RESULT_CODE == "E_GUILD_PROHIBITE")
		{
			GameObject.Find("00_Common").GetComponent<MainViewController>().alert(Localizer.Translate("공지에 금칙어가 포함되어있습니다."));
			// A prohibited-word rejection restores the input from gi. Any other error leaves the
			// edited text in place.
			NoticeInput.text = gi.MAIN_NOTICE;
		}
		else
		{
			GameObject.Find("00_Common").GetComponent<MainViewController>().alert(Localizer.Translate("공지 등록 중 오류가 발생했습니다. 잠시 후 다시 시도해주세요."));
		}
	}
	
	public void updateRequestTypeAll()
	{
		updateRequestType("ALL");
	}
	
	public void updateRequestTypeInvite()
	{
		updateRequestType("INVITE");
	}
	
	private void updateRequestType(string request_type)
	{
		A.DNB guildInfo = MainDataManager.GetDropManager().gep();
		
		GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(
			Localizer.Translate("길드 가입 신청 방법을 변경하시겠습니까?"),
			delegate() {
				// requestType is set only after confirm. On cancel it stays as it was, and the
				// checkboxes are reset from the record.
				requestType = request_type;
				MainDataManager.GetDropManager().C(guildInfo.GUILD_SEQ, requestType, this.cbSetRequestType);
			},
			delegate() {
				setRequestType(guildInfo);
			}
		);					
	}
	
	
	public void cbSetRequestType(A.VLB result)
	{
		// Re-reads the record from the drop manager instead of using the one captured when the
		// dialog opened.
		A.DNB guildInfo = MainDataManager.GetDropManager().gep();
		
		if(result.RESULT)
		{
			// On success the new type goes into the record, which is then passed back to the
			// manager's B.
			guildInfo.REQUEST_TYPE = requestType;
			
			MainDataManager.GetDropManager().B(guildInfo);
			
			GameObject.Find("00_Common").GetComponent<MainViewController>().alert(Localizer.Translate("길드 가입 신청 방법을 변경하였습니다."));						
		}
		else
		{	
			string msg = "길드 신청 방법 변경 중 오류가 발생했습니다.";
			
			// Only E_GUILD_NOT_MASTER has its own message; any other code uses the generic one. In
			// both cases the checkboxes are reset from the unchanged record.
			switch(result.RESULT_CODE)
			{				
				case "E_GUILD_NOT_MASTER":					
					msg = "길드 마스터가 아닙니다.";						
				break;
			}
			
			GameObject.Find("00_Common").GetComponent<MainViewController>().alert(Localizer.Translate(msg));
			setRequestType(guildInfo);
		}
	}
	
	public A.DNB getGuildInfo()
	{
		// Null until setGuildInfo has received a record with a non-zero GUILD_SEQ.
		return this.gi;
	}
}
