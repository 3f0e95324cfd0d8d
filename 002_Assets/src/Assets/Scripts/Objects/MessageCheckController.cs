/*
 * Toggles a new-message icon from the message count and refreshes on start, on enable, and through
 * checkMessageCount.
 */
using UnityEngine;

public class MessageCheckController : MonoBehaviour {

	public GameObject newIconLayer;

	void Start () {
		MainDataManager.getMsgCount (A.MEB.WBB.O, this.gameObject, this.checkMessageCount);
	}

	void OnEnable () {
		checkMessageCount();
	}

	public void checkMessageCount() {
			// No count is requested while inactive.
			if(this.gameObject.activeInHierarchy) {
				MainDataManager.getMsgCount (this.setNewIcon);
			}

	}

	public void setNewIcon(int cnt) {
		newIconLayer.SetActive (cnt > 0);
	}
}
