using UnityEngine;
using System;
using System.Collections.Generic;
using GameCore;

/// <summary>
/// A paged mail list, 1-based with 50 per page. An extra 51st entry means another page exists.
/// </summary>
public class MessageListController : MonoBehaviour {
	public string messageType = string.Empty;
	public string tabName = string.Empty;

	public GameObject slotGrid;
	public GameObject messageSlot;
	public UILabel tabNameLabel;
	public UILabel CntLabel;
	public GameObject onLayer;
	public GameObject offLayer;
	public bool isOn = false;
	public GameObject EmptyLayer;
	public GameObject NewIconLayer;
	
	private UIDraggablePanel dragPanel;
	private bool isFirstOpen;
	private List<MessageInfoController> msgInfoList;
	private int page = 0;
	private int pageSize = 50;
	private int pageAdd = 0;
	private bool has_next = false;
	private int msg_cnt = 0;

	private void OnEnable () {
		// Each enable starts again from page 1.
		this.page = 1;
		this.loadMessage ();
	}
	
	private void Start () {
		this.dragPanel = slotGrid.transform.parent.gameObject.GetComponent<UIDraggablePanel> ();
		this.dragPanel.onDragFinished = this.OnDragFinished;
	}
	
	private void OnDragFinished() {
		// pageAdd stays nonzero while a load is pending, which blocks a second page turn.
		if(pageAdd == 0) {
			UnityEngine.Vector3 constraintOffset = this.dragPanel.panel.CalculateConstrainOffset(this.dragPanel.bounds.min, this.dragPanel.bounds.max);
			// Pulling past half a cell at the top loads the previous page. Pulling past the bottom
			// loads the next one.
			if(constraintOffset.y > slotGrid.GetComponent<UIGrid>().cellHeight / 2) {
				if(page > 1) {
					this.pageAdd = -1;
					this.loadMessage2();
				}
			} else if(constraintOffset.y < slotGrid.GetComponent<UIGrid>().cellHeight / 2 * -1) {
					this.pageAdd = 1;
					this.loadMessage2 ();
			}
		}
	}

	private void loadMessage2() {
		// With no page in that direction, the spinner is closed and nothing loads.
		if(this.pageAdd > 0 && this.has_next == false) {
			cancelLoading();
			this.pageAdd = 0;
			return;
		}
		if(this.pageAdd < 0 && this.page <= 1) {
			cancelLoading();
			this.pageAdd = 0;
			return;
		}
		// Shows the spinner, then loads after a 1 second delay. cancelLoading closes it through
		// the stored callback.
		WaitNetworkManager.loadingCallback = MainViewController.SetLoading ();
		ZH.NGUITools.DelayCall (this, delegate() {
			loadMessage();
		}, 1f);
	}

	private void cancelLoading() {
		if(WaitNetworkManager.loadingCallback != null) {
			WaitNetworkManager.loadingCallback.Invoke();
			WaitNetworkManager.loadingCallback = null;
		}
	}

	public void loadMessageInit() {
		this.page = 1;
		this.setOnOff (isOn);
		MainDataManager.GetEquipCharManager().B (this.messageType, page, this.showList);
		MainDataManager.GetEquipCharManager().B (this.messageType, (Action<A.VLB>)this.setCount);
	}
	
	//새로운 list를 갱신
	public void loadMessage() {
		// page moves by pageAdd. showList sets pageAdd back to 0.
		this.page += pageAdd;
		this.setOnOff (isOn);
		MainDataManager.GetEquipCharManager().B (this.messageType, page, this.showList);
		MainDataManager.GetEquipCharManager().B (this.messageType, (Action<A.VLB>)this.setCount);
	}

	public void setOnOff(bool isOn) {
		this.isOn = isOn;
		this.onLayer.SetActive (isOn);
		this.offLayer.SetActive (!isOn);
	}

	public void initPosition() {
		if(dragPanel != null) {
			dragPanel.ResetPosition();
		}
		slotGrid.GetComponent<UIGrid>().Reposition();
	}

	private void setCount(A.VLB ret) {
		this.msg_cnt = ret.INT_VALUE;
		CntLabel.text = Localizer.Translate("총 _CNT_건").Replace ("_CNT_", ret.INT_VALUE.ToString());
		NewIconLayer.SetActive (msg_cnt > 0);
		EmptyLayer.SetActive (msg_cnt == 0);
	}

	private void showList(List<A.MailInfo> messageList) {
		// From 51 entries, has_next is set and the 51st is removed, so 50 are shown.
		has_next = messageList.Count > pageSize;
		if(messageList.Count > pageSize) {
			messageList.RemoveAt(pageSize);
		}
		// 업데이트시 리스트가 있을수도 있으니까 오류를 방지하기 위해 페이지를 1 증가시켜 줬는데
		// 그럼 마지막 페이지에 보일 메시지가 없으면 보여줄 인벤토리가 없어서 에러가 남
		// 그럴경우는 그러면 이전 페이지를 로드하도록 처리
		if(messageList.Count == 0 && page > 1) {
			pageAdd = -1;
			loadMessage();
			return;
		}
		msgInfoList = new List<MessageInfoController> ();
		ZH.NGUITools.DestroyChildren (slotGrid);
		for (int i=0; i<messageList.Count; i++) {
			A.MailInfo msg = messageList [i];
			makeMessageSlot (msg, i);
		}
		// The layout is reset only when slots were made.
		if (msgInfoList.Count > 0) {
			initPosition();
		}
		pageAdd = 0;
	}

	public int getMessageCount() {
		return this.msg_cnt;
	}

	private void makeMessageSlot(A.MailInfo msg, int idx) {	
		GameObject slot = (GameObject)Instantiate (messageSlot);
		slot.transform.parent = slotGrid.transform;
		slot.transform.localPosition = new Vector3 (0, 0, -10);
		slot.transform.localScale = new Vector3 (1, 1, 1);
		
		MessageInfoController controller = slot.GetComponent<MessageInfoController> ();
		controller.setMessage (msg);
		
		slot.name = "MSG_" + idx;
		
		msgInfoList.Add(controller);
	}

	public void summonFirst() {
		// Searches only the messages on the current page and claims the first FIRST_GIFT one.
		foreach (MessageInfoController msgController in msgInfoList) {
			if(msgController.msg.REL_KEY.Equals("FIRST_GIFT")) {
				msgController.getAttach();
				return;
			}
		}
	}

	public void setIsFirstOpen(bool isFirstOpen) {
		this.isFirstOpen = isFirstOpen;
	}

	public bool getIsFirstOpen() {
		return this.isFirstOpen;
	}
}
