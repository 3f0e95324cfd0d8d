/*
 * Opens the chat layer by messaging the ChattingManager object.
 */
using UnityEngine;

public class ChatLayerController : MonoBehaviour {

	public ChatLayerController() {
	}

	public void BTN_onChattingLayer(){
		GameObject.Find("ChattingManager").SendMessage("openChattingLayer");
	}
}
