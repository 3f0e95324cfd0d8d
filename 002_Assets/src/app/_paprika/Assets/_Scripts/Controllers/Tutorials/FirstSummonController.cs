/*
 * Drives the summon tutorial through tutorialLayers in the order 0, 6, 1, 2, 3, 4, 5. Each step
 * hides the current layer, shows the next, and calls into the menu, hero popup or message popup.
 * Start replaces the three inspector references with objects looked up by path, so values set in
 * the inspector are not used. setFirst runs 0.6 s later and skips straight to layer 2 in the
 * lobby. The last step sends BTN_next and deactivates this GameObject.
 */
using UnityEngine;

using A;
using Util;

public class FirstSummonController : MonoBehaviour {
	
	public GameObject[] tutorialLayers;
	public MessageMainController msgController;
	public MessageListController msgListController;
	public GameObject popupCloseLayer;
	
	private MenuController menuController;
	
	#region MonoBehaviour Functions
	void Start() {
		msgController = RR.B("99_PopUp/03_Center_PopUp/Popup_Message")
			.GetComponent<MessageMainController>();
			
		menuController = GameObject.Find("00_Common")
			.GetComponent<MenuController>();
		
		msgListController = RR
			.B("99_PopUp/03_Center_PopUp/Popup_Message/01_MainPopup/02_Tab_Layer/02_Tab_Summon")
			.GetComponent<MessageListController>();
		popupCloseLayer = RR.B("99_PopUp/03_Center_PopUp/Popup_Message/Button_Close");

		GameExtensions.InvokeDelayed(this, setFirst, 0.6f);
	}
	#endregion
	
	#region private
	private void setFirst() {
		// In the lobby both setBack steps are skipped, so the flow starts at the message-box step.
		if (menuController.isLobby()) {
			tutorialLayers[0].SetActive(false);
			tutorialLayers[1].SetActive(false);
			tutorialLayers[2].SetActive(true);
			return;
		}
		tutorialLayers[0].SetActive(true);
	}
	
	private void goLobby1() {
		var res = menuController.setBack();
		
		tutorialLayers[0].SetActive(false);
		tutorialLayers[6].SetActive(true);
	}
	
	private void closeHeroPop() {
		GameObject.Find("00_Common")
			.GetComponent<MainViewController>()
			.closeUnitInfoPopup();
			
		tutorialLayers[6].SetActive(false);
		tutorialLayers[1].SetActive(true);
	}
	
	private void goLobby2() {
		var res = menuController.setBack();
		
		tutorialLayers[1].SetActive(false);
		tutorialLayers[2].SetActive(true);
	}
	
	private void goMessageBox() {
		msgController.gameObject.SetActive(true);
		
		tutorialLayers[2].SetActive(false);
		tutorialLayers[3].SetActive(true);
	}
	
	private void goSummonTab() {
		msgController.setSummonMessageLayer();
		
		tutorialLayers[3].SetActive(false);
		tutorialLayers[4].SetActive(true);
	}
	
	private void summonTicket() {
		tutorialLayers[4].SetActive(false);
		tutorialLayers[5].SetActive(true);
		
		msgListController.summonFirst();
		// Sends "Send" to the close button's components after summonFirst has been called.
		popupCloseLayer.SendMessage("Send");
	}
	
	private void goTeamLayer() {
		this.SendMessage("BTN_next");
		tutorialLayers[5].SetActive(false);
		
		menuController.setTeamLayer();
		this.gameObject.SetActive(false);
	}
	#endregion
}
