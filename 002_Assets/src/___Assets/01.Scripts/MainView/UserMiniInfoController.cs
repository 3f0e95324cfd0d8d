/*
 * Shows the user's USER_SEQ in a label at Start, copies that label's text to the clipboard through
 * MainDataManager, and toasts one of two messages depending on the callback's result.
 */
using UnityEngine;

public class UserMiniInfoController : MonoBehaviour {

	public UILabel UserSeqLabel;

	// Use this for initialization
	void Start () {
		UserData userData = MainDataManager.getUserData ();
		UserSeqLabel.text = userData.USER_SEQ.ToString ();
	}

	void copyKey()
	{
		MainDataManager.instance.copyToClipboard (UserSeqLabel.text, cbCopyClipboard);
	}

	public void cbCopyClipboard(string data)
	{
		// Only the exact string "COMPLETE" counts as success; null, empty or any other value shows
		// the error toast.
		if (!string.IsNullOrEmpty (data) && data == "COMPLETE") {
			MainViewController.ToastAlert (A.MR.B ("복사했습니다."));
		} else {
			MainViewController.ToastAlert (A.MR.B ("복사 중 에러가 발생했습니다."));
		}
	}
}
