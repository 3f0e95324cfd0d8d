using UnityEngine;

public class MessageCheckController : MonoBehaviour {

	public GameObject newIconLayer;

	void Start () {
		MainDataManager.getMsgCount (CR.FriendType.INFO_NEW_MSG_COUNT, this.gameObject, this.checkMessageCount);
	}

	void OnEnable () {
		checkMessageCount();
	}

	public void checkMessageCount() {
			if(this.gameObject.activeInHierarchy) {
				MainDataManager.getMsgCount (this.setNewIcon);
			}

	}

	public void setNewIcon(int cnt) {
		newIconLayer.SetActive (cnt > 0);
	}
}
