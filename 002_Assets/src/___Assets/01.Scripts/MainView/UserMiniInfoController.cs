using UnityEngine;

public class UserMiniInfoController : MonoBehaviour {

	public UILabel UserSeqLabel;

	// Use this for initialization
	void Start () {
		UserData userData = MainDataManager.instance.getUserData ();
		UserSeqLabel.text = userData.USER_SEQ.ToString ();
	}

	void copyKey()
	{
		MainDataManager.instance.copyToClipboard (UserSeqLabel.text, cbCopyClipboard);
	}

	public void cbCopyClipboard(string data)
	{
		if (!string.IsNullOrEmpty (data) && data == "COMPLETE") {
			MainViewController.ToastAlert (StringMgr.instance.getText ("복사했습니다."));
		} else {
			MainViewController.ToastAlert (StringMgr.instance.getText ("복사 중 에러가 발생했습니다."));
		}
	}
}
