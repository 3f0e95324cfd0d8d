using UnityEngine;

public class GMNoticeMessageController : MonoBehaviour {

	public UILabel MessageLabel;

	public void setMessage(MessageGMNotice.Message message) {
		MessageLabel.text = message.message;
	}
}
