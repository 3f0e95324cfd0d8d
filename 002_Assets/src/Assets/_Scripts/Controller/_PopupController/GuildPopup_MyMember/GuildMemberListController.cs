/*
 * Builds the guild member grid and the join-request grid inside a popup. showMyGuildMemberList
 * loads both lists for the user's own guild, showGuildMemberList loads another guild's members,
 * and showTransferMemberList runs only for the master and draws only members of "MEMBER" grade.
 * Each load clears its grid and passes a callback to the drop manager. The callback sets the count
 * label, then a coroutine creates the slots, yielding every ten rows, and resets the scroll panel.
 * The field show_master is set by a load call and read later by its callback and coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using A;

public class GuildMemberListController : MonoBehaviour {

    public UIGrid MemberGrid;
    public GameObject MemberPrefab;
    public UILabel MemberCntLabel;

    public UIGrid RequestGrid;
    public GameObject RequestPrefab;
    public UILabel RequestCntLabel;

    private UIDraggablePanel dragPanelMember;
    private UIPanel panelMember;
    private UIDraggablePanel dragPanelReqMember;
    private UIPanel panelReqMember;

    /// <summary>
    /// When true, every member gets a slot at its own list index. When false, only "MEMBER" grade
    /// rows are drawn, packed together, and the count label is one lower.
    /// </summary>
    private bool show_master = true;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void showGuildMemberList(long guild_seq) {
        // show_master is left unchanged here, so this list uses whatever mode the previous load
        // set.
        NGUITools.DestroyChildren (this.MemberGrid.transform);
        MainDataManager.GetDropManager().B(guild_seq, cbLoadGuildMemberList);
    }

    //길드 마스터 교체 시
    public void showTransferMemberList() {
	    A.DNB gInfo = MainDataManager.GetDropManager().gep();
		UserInfo uInfo = MainDataManager.instance.getUserInfo();
        //본인이 마스터인 경우에만 실행
		if(uInfo.USER_SEQ == gInfo.MASTER_USER_SEQ) {
            loadGuildMemberList2();
        }
    }

    //메뉴 누를 시
    public void showMyGuildMemberList() {
        loadGuildMemberList();
        loadGuildReqMemberList();
    }


    void loadGuildMemberList() {
        show_master = true;
        NGUITools.DestroyChildren (this.MemberGrid.transform);

	    A.DNB gInfo = MainDataManager.GetDropManager().gep();
	    MainDataManager.GetDropManager().B(gInfo.GUILD_SEQ, cbLoadGuildMemberList);
    }

    void loadGuildMemberList2() {
        show_master = false;
        NGUITools.DestroyChildren (this.MemberGrid.transform);

	    A.DNB gInfo = MainDataManager.GetDropManager().gep();
	    MainDataManager.GetDropManager().B(gInfo.GUILD_SEQ, cbLoadGuildMemberList);
    }

    void loadGuildReqMemberList() {
        // The request grid is optional; without it, no request list is loaded at all.
        if (RequestGrid == null) return;
        NGUITools.DestroyChildren (this.RequestGrid.transform);
	    A.DNB gInfo = MainDataManager.GetDropManager().gep();
	    MainDataManager.GetDropManager().C(gInfo.GUILD_SEQ, cbLoadRequestMemberList);
    }

    public void cbLoadGuildMemberList(List<A.GNB> memberList) {
        if (show_master) {
            MemberCntLabel.text = memberList.Count.ToString () + "/50";
        } else {
            // For example, 12 returned members shows "11/50", which leaves out one row that this
            // filtered view does not draw.
            MemberCntLabel.text = (memberList.Count - 1) + "/50";
        }
        StartCoroutine(lateMemberDraw(memberList));
    }

    public void cbLoadRequestMemberList(List<A.GNB> memberList) {
		UnityEngine.Debug.Log("REQ CNT : " + memberList.Count);
        RequestCntLabel.text = memberList.Count.ToString () + "/50";
        StartCoroutine(lateReqMemberDraw(memberList));
    }


    void clearList() {
	}

    // 길드원 리스트
    IEnumerator lateMemberDraw(List<A.GNB> memberList) {
        // idx counts only the slots actually drawn, so filtered-out rows leave no gaps in the
        // grid.
        int idx = 0;
        int curScore = -1;
        int curRanking = 0;

        for (int i = 0; i < memberList.Count; i++) {
            A.GNB gInfo = memberList[i] ;

            // Ranks are assigned in list order. A new rank starts only when the weekly sum
            // changes, and it jumps to position i+1. For example, sums 30, 30, 20 give ranks 1, 1,
            // 3.
            if(curScore != gInfo.POINT_WEEKLY + gInfo.DONATION_WEEKLY) {
                curScore = gInfo.POINT_WEEKLY + gInfo.DONATION_WEEKLY;
                curRanking = i+1;
            }
            gInfo.USER_RANKING = curRanking;

            if(!show_master) {
                if(gInfo.GRADE == "MEMBER") {
                    makeGuildMemberSlot(gInfo, idx);
                    idx++;
                }
            }else{
                makeGuildMemberSlot(gInfo, i);
            }
            // Yields at i = 0, 10, 20 and so on, spreading slot creation over several frames.
            if(i % 10 == 0) yield return 0;
        }
        initMemberPosition();
        yield return 0;
    }

    void initMemberPosition() {
        if (panelMember == null) {
            // Both panel components are cached from MemberGrid's parent, so the grid must sit
            // directly under an object that has UIPanel and UIDraggablePanel.
            panelMember = MemberGrid.transform.parent.GetComponent<UIPanel> ();
        }

        if (dragPanelMember == null) {
            dragPanelMember = MemberGrid.transform.parent.GetComponent<UIDraggablePanel> ();
        }

        Vector4 v = panelMember.clipRange;
        panelMember.clipRange = new Vector4 (v.x, panelMember.clipRange.y, v.z, v.w);
        panelMember.gameObject.transform.localPosition = new Vector3 (panelMember.gameObject.transform.localPosition.x, panelMember.gameObject.transform.localPosition.y , panelMember.gameObject.transform.localPosition.z);
        // Runs after all slots exist, so the reset and the grid layout see the full list.
        dragPanelMember.ResetPosition();
        MemberGrid.Reposition ();
    }

    void makeGuildMemberSlot(A.GNB info, int idx)
    {
        GameObject slotObj = (GameObject)Instantiate(MemberPrefab);
        slotObj.transform.parent = MemberGrid.transform;
        slotObj.transform.localScale = new Vector3(1f, 1f, 1f);
        // Each slot starts one cell lower per index. For example, with cellHeight 100 and idx 3, y
        // is -300 and z is -10.
        slotObj.transform.localPosition = new Vector3(MemberGrid.transform.localPosition.x, (MemberGrid.cellHeight * idx) * -1, -10);

        GuildMemberController ctrl = slotObj.GetComponent<GuildMemberController>();
        // A prefab may carry GuildMemberController, GuildTransferMemberController or both, and
        // each one present receives the same record.
        if (ctrl != null)
        {
            ctrl.setMemberInfo(info);
        }

        GuildTransferMemberController tCtrl = slotObj.GetComponent<GuildTransferMemberController>();
        if (tCtrl != null) {
            tCtrl.setMemberInfo(info);
        }
    }


    // 가입 신청 리스트
    IEnumerator lateReqMemberDraw(List<A.GNB> memberList) {
        for (int i = 0; i < memberList.Count; i++) {
            A.GNB gInfo = memberList[i] ;
            makeGuildReqMemberSlot(gInfo, i);
            if(i % 10 == 0) yield return 0;
        }
        initReqMemberPosition();
        yield return 0;
    }

    void initReqMemberPosition() {
	    if (panelReqMember == null) panelReqMember = this.RequestGrid.transform.parent.GetComponent<UIPanel> ();

	    if (dragPanelReqMember == null) dragPanelReqMember = this.RequestGrid.transform.parent.GetComponent<UIDraggablePanel> ();

	    Vector4 v = panelReqMember.clipRange;
	    panelReqMember.clipRange = new Vector4 (v.x, panelReqMember.clipRange.y, v.z, v.w);
	    panelReqMember.gameObject.transform.localPosition = new Vector3 (panelReqMember.gameObject.transform.localPosition.x, panelReqMember.gameObject.transform.localPosition.y , panelReqMember.gameObject.transform.localPosition.z);
	    dragPanelReqMember.ResetPosition();
	    RequestGrid.Reposition ();
    }

    void makeGuildReqMemberSlot(A.GNB info, int idx)
    {
        GameObject slotObj = (GameObject)Instantiate(RequestPrefab);
        slotObj.transform.parent = RequestGrid.transform;
        slotObj.transform.localScale = new Vector3(1f, 1f, 1f);
        slotObj.transform.localPosition = new Vector3(RequestGrid.transform.localPosition.x, (RequestGrid.cellHeight * idx) * -1, -10);

        GuildRequestController ctrl = slotObj.GetComponent<GuildRequestController>();
		// There is no null check, so RequestPrefab must carry GuildRequestController.
		ctrl.setMemberInfo(info);
    }

}
