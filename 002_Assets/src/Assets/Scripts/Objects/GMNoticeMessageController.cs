/*
 * Shows a notice message's text on the assigned label.
 */
using UnityEngine;

public class GMNoticeMessageController : MonoBehaviour {

	public UILabel MessageLabel;

	public void setMessage(A.BR.PQ message) {
		MessageLabel.text = message.message;
	}
}
