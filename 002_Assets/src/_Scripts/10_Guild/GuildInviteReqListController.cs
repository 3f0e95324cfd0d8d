/*
 * Shows the guild's pending invite requests as a paged grid with 50 slots per page, and turns
 * pages when the list is dragged past its ends. OnEnable requests the current page and the total
 * count; the count callback sets maxPage. The page callback clears the grid and builds the slots
 * in a coroutine. A drag that ends more than half a cell out of bounds sets pageAdd.
 * loadGuildReqMemberList2 then checks has_next or the first-page limit, shows a loading indicator
 * and reloads half a second later. pageAdd holds the pending page step and is applied and cleared
 * in loadGuildReqMemberList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Util;

public class GuildInviteReqListController : MonoBehaviour {

	public UIGrid RequestGrid;
	public GameObject RequestPrefab;

	public UILabel RequestCntLabel;
	public UILabel PageLabel;
	
	private UIDraggablePanel dragPanelReqMember;
	private UIPanel panelReqMember;
	private UIDraggablePanel dragPanel;
	
	private int page = 1;
	/// <summary>
	/// Pending page step of -1, 0 or +1; while it is non-zero, OnDragFinished ignores further
	/// drags.
	/// </summary>
	private int pageAdd = 0;
	private int maxPage = 0;
	
	/// <summary>
	/// Set by cbLoadRequestMemberList when the returned page held more than 50 rows.
	/// </summary>
	private bool has_next = false;

	void Start() {
		dragPanel = RequestGrid.transform.parent.gameObject.GetComponent<UIDraggablePanel>();
		dragPanel.onDragFinished = OnDragFinished;
	}
	
	private void OnDragFinished() {
		if(pageAdd != 0) return;

		// Offset that would pull the content back inside the clip area. A positive y beyond half a
		// cell height steps back one page, and a negative one steps forward.
		Vector3 vec = dragPanel.panel.CalculateConstrainOffset(dragPanel.bounds.min, dragPanel.bounds.max);
		if(vec.y > RequestGrid.cellHeight / 2) {
			if(page > 1) {
				pageAdd = -1;
				loadGuildReqMemberList2();
			}
		} else if(vec.y < (RequestGrid.cellHeight / 2) * -1) {
			pageAdd = 1;
			loadGuildReqMemberList2();
		}
	}

	// Update is called once per frame
	void Update () {
	
	}

	private void OnEnable() {
		loadGuildReqMemberList();
		loadGuildReqMemberCnt();
	}

	private void loadGuildReqMemberCnt() {
		A.DNB guildInfo = MainDataManager.instance.getMyGuildWithNotifyData();
		MainDataManager.GetDropManager().C(guildInfo.GUILD_SEQ, cbLoadInviteRequestMemberCnt);
	}

	private void loadGuildReqMemberList() {
		if(RequestGrid == null) return;

		// Applies the pending step before the request, e.g. page 2 with pageAdd -1 requests page
		// 1.
		page += pageAdd;
		pageAdd = 0;

		A.DNB guildInfo = MainDataManager.instance.getMyGuildWithNotifyData();
		MainDataManager.GetDropManager().B(guildInfo.GUILD_SEQ, page, cbLoadRequestMemberList);

		PageLabel.text = page + "/" + maxPage;
	}

	private void loadGuildReqMemberList2() {
		if(pageAdd > 0) {
			// Moving forward with no next page, or back from page 1, only closes any loading
			// indicator and clears the step.
			if(!has_next) {
				cancelLoading();
				pageAdd = 0;
				return;
			}
		}
		if(pageAdd < 0) {
			if(page <= 1) {
				cancelLoading();
				pageAdd = 0;
				return;
			}
		}

		// Keeps the callback from SetLoading so cancelLoading can close the indicator once the
		// page arrives.
		WaitNetworkManager.loadingCallback = MainViewController.SetLoading();
		GameExtensions.InvokeDelayed(this, () => {
			loadGuildReqMemberList();
		}, 0.5f);
	}

	private void cancelLoading() {
		// Calls the stored callback once and clears it, so a second call does nothing.
		if(WaitNetworkManager.loadingCallback != null) {
			WaitNetworkManager.loadingCallback();
			WaitNetworkManager.loadingCallback = null;
		}
	}

	private void cbLoadInviteRequestMemberCnt(A.VLB ret) {
		RequestCntLabel.text = ret.INT_VALUE.ToString() + string.Empty;
		// Pages hold 50 each, so 120 requests give ceil(2.4) = 3 pages. Zero requests would give 0
		// pages, so it is raised to 1.
		float tmp = (float)ret.INT_VALUE / 50f;
		maxPage = (int)Mathf.Ceil(tmp);
		if(maxPage == 0) maxPage = 1;

		PageLabel.text = page + "/" + maxPage;
	}

	private void cbLoadRequestMemberList(List<A.GNB> memberList) {
		cancelLoading();

		// A 51st row only signals that a further page exists; it is removed so at most 50 slots
		// are drawn.
		has_next = memberList.Count > 50;
		if(memberList.Count > 50) memberList.RemoveAt(50);

		GameExtensions.DestroyChildren(RequestGrid);

		// An empty page beyond the first steps back one page instead of showing an empty grid.
		if(memberList.Count == 0) {

			if(page > 1) {
				pageAdd = -1;
				loadGuildReqMemberList2();
			}
		} else {
			var coroutine = StartCoroutine(lateReqMemberDraw(memberList));
		}
	}

	private IEnumerator lateReqMemberDraw(List<A.GNB> memberList) {

		for(var i = 0; i < memberList.Count; i++) {
			A.GNB info = memberList[i];
			makeGuildReqMemberSlot(info, i);

			// Yields a frame after indexes 0, 10, 20 and so on, spreading slot creation across
			// frames.
			if(i%10 == 0) {
				yield return null;
			}
		}
		// Runs after every slot exists, so the panel and grid are laid out with the final
		// children.
		initReqMemberPosition();
		yield return null;
	}
	
	private void initReqMemberPosition()
	{
		if(panelReqMember == null)
			panelReqMember = RequestGrid.transform.parent.GetComponent<UIPanel>();
		if(dragPanelReqMember == null)
			dragPanelReqMember = RequestGrid.transform.parent.GetComponent<UIDraggablePanel>();
		
		Vector4 v4 = panelReqMember.clipRange;
		panelReqMember.clipRange = new Vector4(v4.x, panelReqMember.clipRange.y, v4.z, v4.w);
		panelReqMember.gameObject.transform.localPosition = new Vector3(panelReqMember.gameObject.transform.localPosition.x, panelReqMember.gameObject.transform.localPosition.y, panelReqMember.gameObject.transform.localPosition.z);
		dragPanelReqMember.ResetPosition();
		RequestGrid.Reposition();
	}

	private void makeGuildReqMemberSlot(A.GNB info, int idx) {
		// Two columns: index 5 gives column 1 at x 400 and row 2 at y -2*cellHeight.
		int x = idx % 2;
		int y = idx / 2;

		GameObject member = (GameObject)GameObject.Instantiate(RequestPrefab);
		member.transform.parent = RequestGrid.transform;
		member.transform.localScale = new Vector3(1f, 1f, 1f);
		member.transform.localPosition = new Vector3(x*400, RequestGrid.cellHeight*y*-1, -10);
		member.name = "Invite_Request_" + form(idx);

		GuildInviteRequestController compo = member.GetComponent<GuildInviteRequestController>();
		compo.setMemberInfo(info);
	}

	private string form(int icon) {
		// Pads the index to four digits, e.g. 7 becomes 0007; indexes above 9999 keep only their
		// last four digits.
		string s = "0000" + icon;
		return s.Substring(s.Length-4);
	}
}
