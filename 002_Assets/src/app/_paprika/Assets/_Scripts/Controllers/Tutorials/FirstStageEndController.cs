/*
 * Sends BTN_next when it starts, then switches the menu to the lobby if it is not already there.
 */
using UnityEngine;

public class FirstStageEndController : MonoBehaviour {
	
	#region MonoBehaviour Functions
	void Start() {
		this.SendMessage("BTN_next");
		if (!GameObject.Find("00_Common")
			.GetComponent<MenuController>()
			.isLobby()) {
			
			GameObject.Find("00_Common")
				.GetComponent<MenuController>()
				.setLobbyLayerInit();
		}
	}
	#endregion
}
