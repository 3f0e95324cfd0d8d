/*
 * Runs the guild ranking page: a paged ranking list, keyword search, a detail panel for the
 * selected guild, and the join-request flow. OnEnable requests the current page. Dragging past an
 * edge sets pageAdd to -1 or +1 and, after a one-second delay, requests page plus pageAdd. The
 * callback changes page only when a non-empty list arrives, redraws the slots, and selects the
 * first one, which fetches its detail. applyGuild compares selectedGuildInfo with the user's own
 * guild record to choose between an alert and a confirm that sends the request.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using GameCore;

public class GuildRankingController : MonoBehaviour {

	public UIGrid RankingGrid;
	public GameObject RankingSlotPrefab;
	public GameObject GuildInfoLayer;
	public UISprite EmblemSprite;
	public UILabel GuildNameLabel;
	public UILabel GuildLevelLabel;
	public UISlider GuildExpSlider;
	public UILabel GuildExpPercLabel;
	public UILabel GuildPointLabel;
	public UILabel GuildMemberCntLabel;
	public UILabel SkillStageGoldLabel;
	public UILabel SkillGrowExpLabel;
	public UILabel SkillHpLabel;
	public UILabel SkillJobChangeGoldLabel;
	public UILabel SkillEnchantGoldLabel;
	public UILabel SkillUpgradeGoldLabel;
	public UILabel NoticeLabel;
	public UIInput guildSearchInput;
	public UILabel MasterNameLabel;

	/// <summary>
	/// While true, drag paging is ignored so the search results stay on screen.
	/// </summary>
	private bool isSearch;
	private List<A.DNB> curGuildList;
	private UIDraggablePanel dragPanel;
	/// <summary>
	/// page is the page currently committed; pageAdd holds the pending offset and is put back to 0
	/// by cbLoadRankingList.
	/// </summary>
	private int page = 1;
	private int pageAdd = 0;
	/// <summary>
	/// Blocks overlapping page requests between LoadRankingList2 and its callback.
	/// </summary>
	private bool loading = false;
	private float cellHeight;
	private A.DNB selectedGuildInfo;

	void OnEnable() {
        // pageAdd is normally 0 at this point, so the callback redraws the same page without
        // changing page.
        MainDataManager.GetDropManager().B(page, cbLoadRankingList);
	}

	void Start() {
		GuildInfoLayer.SetActive(false);
		dragPanel = RankingGrid.transform.parent.gameObject.GetComponent<UIDraggablePanel> ();
		// The detail layer stays hidden until setGuildInfo fills it.
		dragPanel.onDragFinished = OnDragFinished;
	}

	void OnDragFinished()
	{
		if (isSearch) return;

        // A drag is ignored while a page change is still pending.
        if(pageAdd == 0) {
		    Vector3 constraint = dragPanel.panel.CalculateConstrainOffset(dragPanel.bounds.min, dragPanel.bounds.max);
		    // The threshold is half a cell. For example, with cellHeight 80, an offset above 40
		    // asks for the previous page if page is above 1, and one below -40 asks for the next
		    // page.
		    if(constraint.y > RankingGrid.cellHeight / 2f) { // 페이지 이전
                if (page > 1) {
					pageAdd = -1;
                    LoadRankingList2();
                }
            } else if(constraint.y < RankingGrid.cellHeight / -2f) { // 페이지 다음
                pageAdd = 1;
                LoadRankingList2();
            }
        }
	}

    void LoadRankingList2() {
        if (loading) return;
        // Asking for a page before page 1 is dropped, and the pending offset is cleared.
        if (pageAdd < 0 && page <= 1) {
            cancelLoading ();
			pageAdd = 0;
            return;
        }
        loading = true;
        // The returned callback is kept so that cancelLoading can call it once and then clear it.
        WaitNetworkManager.loadingCallback = MainViewController.SetLoading();
		Util.GameExtensions.InvokeDelayed(this, ()=>{
			LoadRankingList();
		}, 1f);
    }

	void cancelLoading() {
		if (WaitNetworkManager.loadingCallback != null) {
            WaitNetworkManager.loadingCallback();
			WaitNetworkManager.loadingCallback = null;
		}
	}

	void LoadRankingList() {
		// A pageAdd of 0 means no page was asked for, so nothing is requested.
		if (pageAdd != 0) {
			MainDataManager.GetDropManager().B(page + pageAdd, cbLoadRankingList);
		}
	}

	void cbLoadRankingList(List<A.DNB> guildList) {
        // Cleared first, so an empty or failed page still lets the user drag again.
        loading = false;
		if (guildList != null ) {
			// A null or empty result keeps the current page and slots; for example, dragging past
			// the last page leaves the view as it was.
			if (guildList.Count > 0) {
				curGuildList = guildList;
				page += pageAdd;
				clearRankingList ();
				StartCoroutine (lateDraw (guildList));
                dragPanel.ResetPosition();
			}
		}
        pageAdd = 0;
	}

	void clearRankingList() {
		NGUITools.DestroyChildren (RankingGrid.transform);
	}

	// 랭킹 리스트
	IEnumerator lateDraw(List<A.DNB> guildList) {
		for (int i = 0; i < guildList.Count; i++) {
			A.DNB gInfo = guildList [i];
			makeGuildSlot (gInfo, i);
			// Yields at i = 0, 10, 20 and so on, so slots appear over several frames.
			if(i % 10 == 0) yield return 0;
		}
		yield return 0;
	}

	void makeGuildSlot(A.DNB gInfo, int idx)
	{
	    // The cell height is cached from the grid on the first slot.
	    if(cellHeight == 0) {
	        cellHeight = RankingGrid.cellHeight;
	    }

		GameObject slotObj = (GameObject)Instantiate(RankingSlotPrefab);
		slotObj.transform.parent = RankingGrid.transform;
		slotObj.transform.localScale = new Vector3(1f, 1f, 1f);
		slotObj.transform.localPosition = new Vector3(RankingGrid.transform.localPosition.x, (cellHeight * idx) * -1, -10);

		GuildRankSlotController ctrl = slotObj.GetComponent<GuildRankSlotController>();
		ctrl.setGuildInfo(gInfo);

		UICheckbox ckb = slotObj.GetComponent<UICheckbox>();
		// All slots share one radio root, so checking one slot unchecks the others.
		ckb.radioButtonRoot = RankingGrid.transform;

		// The first slot of each drawn list is selected automatically, and its detail is
		// requested.
		if (idx == 0) {
            showGuildInfo(gInfo.GUILD_SEQ);
			ckb.isChecked = true;
		}
	}

	// 선택한 길드 정보 보여주기
	void showGuildInfo(long guild_seq) {
		MainDataManager.GetDropManager().B(guild_seq, setGuildInfo);
	}

	void setGuildInfo(A.DNB guildInfo) {

		selectedGuildInfo = guildInfo;

		EmblemSprite.spriteName = "GuildEmblem_" + guildInfo.EMBLEM;
		GuildNameLabel.text = guildInfo.GUILD_NAME;
		GuildLevelLabel.text = guildInfo.LEVEL.ToString ();
		// EXP_PERC runs 0 to 100 while the slider takes 0 to 1; for example, 45 becomes 0.45.
		GuildExpSlider.sliderValue = guildInfo.EXP_PERC / 100f;
		GuildExpPercLabel.text = guildInfo.EXP_PERC.ToString () + "%";
		GuildPointLabel.text = Localizer.Translate("_RANKING_위 (_POINT_점)").Replace ("_RANKING_", guildInfo.RANKING.ToString()).Replace ("_POINT_", guildInfo.POINT.ToString());
		GuildMemberCntLabel.text =Localizer.Translate("길드원(_MEMBER_CNT_ / 50)").Replace ("_MEMBER_CNT_", guildInfo.MEMBER_CNT.ToString());
		SkillStageGoldLabel.text = guildInfo.SKILL_STAGE_GOLD.ToString();
		SkillGrowExpLabel.text = guildInfo.SKILL_GROW_EXP.ToString();
		SkillHpLabel.text = guildInfo.SKILL_HP.ToString();
		SkillJobChangeGoldLabel.text = guildInfo.SKILL_JOB_CHANGE_GOLD.ToString();
		SkillEnchantGoldLabel.text = guildInfo.SKILL_ENCHANT_GOLD.ToString();
		SkillUpgradeGoldLabel.text = guildInfo.SKILL_UPGRADE_GOLD.ToString();
		NoticeLabel.text = guildInfo.MAIN_NOTICE;
		MasterNameLabel.text = Localizer.Translate("마스터 : _MASTER_NAME_").Replace ("_MASTER_NAME_", guildInfo.MASTER_NAME);

		GuildInfoLayer.SetActive(true);
	}
	//가입하기
	void applyGuild() {

		A.DNB gInfo = MainDataManager.GetDropManager().gep();

		// A null record or a GUILD_SEQ of 0 means the user is in no guild. Then an "INVITE" guild
		// only alerts, and any other guild asks for confirmation.
		if(gInfo == null || gInfo.GUILD_SEQ == 0) {
		    if (selectedGuildInfo.REQUEST_TYPE == "INVITE") {
		        GameObject.Find ("00_Common").GetComponent<MainViewController> ().alert (Localizer.Translate("초대를 통해서만 가입 가능한 길드 입니다."));
				return;
		    }else{
				GameObject.Find ("00_Common").GetComponent<MainViewController> ().confirm (Localizer.Translate("[_GUILD_NAME_]길드에 가입 신청하시겠습니까?").Replace ("_GUILD_NAME_", selectedGuildInfo.GUILD_NAME), _applyGuild);
		    } 
		} else {
			// For the same guild, STATUS "MEMBER" means already joined; any other status means a
			// request is pending.
			if(gInfo.GUILD_SEQ == selectedGuildInfo.GUILD_SEQ) {
				if( gInfo.STATUS == "MEMBER") {
					GameObject.Find ("00_Common").GetComponent<MainViewController> ().alert (Localizer.Translate("이미 가입한 길드 입니다."));
				} else {
					GameObject.Find ("00_Common").GetComponent<MainViewController> ().alert (Localizer.Translate("가입 신청 중인 길드입니다."));
				}
			}else{
				if (gInfo.STATUS == "MEMBER") {
					GameObject.Find ("00_Common").GetComponent<MainViewController> ().alert (Localizer.Translate("[_GUILD_NAME_] 길드 멤버입니다.\n 다른 길드에 가입하시려면 탈퇴 후 다시 가입신청하세요.").Replace("_GUILD_NAME_", gInfo.GUILD_NAME) );
				} else {
					// "_NEW_GUILD_NAME_" is replaced first because it contains "_GUILD_NAME_"; in
					// the other order, the shorter key would overwrite part of the longer one.
					GameObject.Find ("00_Common").GetComponent<MainViewController> ().alert (Localizer.Translate("[_GUILD_NAME_] 길드에 가입 신청 중입니다.\n[_NEW_GUILD_NAME_] 길드에 가입하시려면 신청 취소 후 다시 가입신청하세요.").Replace("_NEW_GUILD_NAME_", selectedGuildInfo.GUILD_NAME).Replace("_GUILD_NAME_", gInfo.GUILD_NAME));
				}
			}
		}
	}

	//가입하기 CALLBACK
	void _applyGuild() {
		// The request goes for the selected guild, and __applyGuild handles the result.
		MainDataManager.GetDropManager().B(selectedGuildInfo.GUILD_SEQ, __applyGuild);
	}

	void __applyGuild(A.VLB ret) {
        if (ret.RESULT) {
			GameObject.Find ("00_Common").GetComponent<MainViewController> ().alert (Localizer.Translate("길드 가입 신청을 완료했습니다."), ()=>{
                // On success, the popup switches to the user's own guild view and checks that tab.
                GameObject.Find("10_Guild").SendMessage("showMyGuild");
                GameObject.Find("10_Guild/01_MyGuild").SendMessage("showGuildInfo");
                GameObject.Find("10_Guild/Tab/01_Button_MyGuild").GetComponent<UICheckbox>().isChecked = true;
			},0f);
        }else {

            // RESULT_CODE chooses the message: the request limit, already in or applying to a
            // guild, or a generic error.
            if(ret.RESULT_CODE == "MAX_APPLY_COUNT"){
				GameObject.Find ("00_Common").GetComponent<MainViewController> ().alert (Localizer.Translate("신청 인원이 많아 더 이상 가입 신청을 할 수 없습니다. (최대 50명)"));
            }else if(ret.RESULT_CODE == "IN_MEMBER"){
				GameObject.Find ("00_Common").GetComponent<MainViewController> ().alert (Localizer.Translate("이미 다른 길드 멤버이거나 가입 신청 중입니다."));
            }else{
				GameObject.Find ("00_Common").GetComponent<MainViewController> ().alert (Localizer.Translate("가입 신청 중 오류가 발생했습니다. 잠시 후 다시 시도하세요."));
			}
		}
	}

	void showGuildMember() {
        GameObject guild_popup = GameObject.Find("10_Guild");
        guild_popup.SendMessage("showGuildMemberList", selectedGuildInfo.GUILD_SEQ);
	}


    /// <summary>
    /// Redraws the last paged list without a new request. If curGuildList is null, the callback
    /// draws nothing and only resets loading and pageAdd.
    /// </summary>
    public void guildRankingList() {
        isSearch = false;
        cbLoadRankingList(curGuildList);
    }

    // 길드 서치
    public void searchGuild() {

        // Empty text turns search mode off but does not redraw the list by itself.
        isSearch = !string.IsNullOrEmpty(guildSearchInput.text);

        if (isSearch) {
            setSearchList(guildSearchInput.text);
        }

        // The input is cleared in both cases.
        guildSearchInput.text = "";
    }

    private void setSearchList(string text) {
        MainDataManager.GetDropManager().B(text, cbSearchKeywardGuildList);
    }

    /// <summary>
    /// Search results do not replace curGuildList or page, so guildRankingList can bring the paged
    /// list back. An empty result leaves the grid empty.
    /// </summary>
    public void cbSearchKeywardGuildList(List<A.DNB> guildList) {
        clearRankingList();
        StartCoroutine(lateDraw(guildList));
        dragPanel.ResetPosition();
    }

    public A.DNB getGuildInfo() {
        return selectedGuildInfo;
    }
    

}
