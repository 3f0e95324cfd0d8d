using UnityEngine;
using DATA;
using DataChef;
using DataChef.TableEngine;

/// <summary>
/// Switches the mail popup between three tabs. Each tab setter sets the list controllers, the
/// layers, the message type sent by receive-all and the receive-all button layer together.
/// </summary>
public class MessageMainController : MonoBehaviour {

	public MessageListController ticketMsgListController;
	public MessageListController summonMsgListController;
	public MessageListController giftMsgListController;

	public GameObject ticketMessageLayer;
	public GameObject summonMessageLayer;
	public GameObject giftMessageLayer;
	public GameObject allBtnLayer;

	/// <summary>
	/// This is null while the summon tab is shown, so receive-all does nothing on that tab.
	/// </summary>
	private MessageListController lastMsgListController=null;
	private string selected_msg_type="MSG_3"; // MSG_3 : 선물함


	void OnEnable() {
		setGiftMessageLayer ();
	}

	/// <summary>
	/// Flags every list as first-open again, so each tab resets its list position the next time it
	/// is enabled.
	/// </summary>
	void OnDisable () {
		ticketMsgListController.setIsFirstOpen (true);
		summonMsgListController.setIsFirstOpen (true);
		giftMsgListController.setIsFirstOpen (true);
	}



	// #region 전체적인 레이어
	public void setTicketMessageLayer() {
		ticketMsgListController.setOnOff (true);
		summonMsgListController.setOnOff (false);
		giftMsgListController.setOnOff (false);

		lastMsgListController = ticketMsgListController;
		ticketMessageLayer.SetActive (true);
		summonMessageLayer.SetActive (false);
		giftMessageLayer.SetActive (false);

		selected_msg_type = "MSG_2";
		allBtnLayer.SetActive (true);
	}

	public void setSummonMessageLayer() {
		// Cleared here because the summon tab has no receive-all; its button layer is also hidden
		// below.
		lastMsgListController = null;

		ticketMsgListController.setOnOff (false);
		summonMsgListController.setOnOff (true);
		giftMsgListController.setOnOff (false);

		ticketMessageLayer.SetActive (false);
		summonMessageLayer.SetActive (true);
		giftMessageLayer.SetActive (false);

		selected_msg_type = "MSG_1";
		allBtnLayer.SetActive (false);
	}

	public void setGiftMessageLayer() {
		ticketMsgListController.setOnOff (false);
		summonMsgListController.setOnOff (false);
		giftMsgListController.setOnOff (true);

		lastMsgListController = giftMsgListController;
		ticketMessageLayer.SetActive (false);
		summonMessageLayer.SetActive (false);
		giftMessageLayer.SetActive (true);

		selected_msg_type = "MSG_3";
		allBtnLayer.SetActive (true);
	}



	// #region 버튼 액션
	public void BTN_receiveAll() {
		// The confirm dialog is never shown when there is no receive-all tab or the current list
		// is empty.
		if (lastMsgListController == null)
			return;
		if (lastMsgListController.getMessageCount () == 0)
			return;

		GameObject.Find ("00_Common").GetComponent<MainViewController> ().confirm (GameData.Instance.getLocalizeString("모든 편지를 받으시겠습니까?\n영웅,장비는 남아있는 가방 슬롯 갯수만큼 수령 가능합니다.\n(한 번에 최대 50개 수령 가능하며 뽑기권은 제외됩니다.)"),receiveAll);
	}

	void receiveAll() {
		// Sends the type of the tab that was selected when the dialog was confirmed.
		MainDataManager.GetEquipCharManager().B (selected_msg_type,receiveAttachResult);
	}

	void receiveAttachResult(A.CNB ret) {
		// Reloads the list that issued the request before the counters below are refreshed.
		lastMsgListController.loadMessageInit ();
		if (ret.ACCESSORY >= 0) {
			MainDataManager.GetEquipCharManager().B (A.MEB.VBB.C);
		}
		if (ret.HERO > 0) {
			MainDataManager.GetBattleManager().B (A.TBB.GZ.B);
		}
		if (ret.ITEM > 0) {
			MainDataManager.GetBattleManager().B (A.TBB.GZ.E);
		}
		if (ret.ESSENCE > 0) {
			MainDataManager.GetEquipCharManager().U ();
		}
	}
	// #endregion



	public void BTN_close() {
		// Hides the popup first. Then both mail buttons recount. Either button may be absent, so
		// each lookup is null-checked.
		this.gameObject.SetActive (false);
		GameObject btn_message_check = A.RR.B ("01_Lobby/01_TopRight/Buttons/01_Button_Mail");
		if (btn_message_check != null)
			btn_message_check.GetComponent<MessageCheckController> ().checkMessageCount ();

		GameObject btn_message_check2 = A.RR.B ("00_Common/Menu_Title/Anchor_TopRight/Panel/01_Button_Mail");
		if (btn_message_check2 != null)
			btn_message_check2.GetComponent<MessageCheckController> ().checkMessageCount ();
	}
	// #endregion
	

}
