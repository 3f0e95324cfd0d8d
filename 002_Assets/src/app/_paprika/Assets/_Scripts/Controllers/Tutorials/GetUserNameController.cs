/*
 * Gets a user name, checks it, confirms it through a shared popup and sends it with next as the
 * callback. next shows an error message for two known failure codes. On success it sets
 * nameUpdated, so the gogoNext callback registered in Start will move the tutorial on. The popup
 * shows either alertLayer or confirmLayer, and confirmOk runs whatever callback confirm stored
 * last.
 */
using UnityEngine;

using A;
public class GetUserNameController : MonoBehaviour {

	public UIInput nameInput;
	public UILabel messageLabel;
	public GameObject msgPopupLayer;
	public UILabel msgLabel;
	public GameObject alertLayer;
	public GameObject confirmLayer;
	System.Action confir_cb;
	bool nameUpdated;
	
	/// <summary>
	/// These fields are public, so values saved in the scene replace these defaults.
	/// </summary>
	public string no_name = "당신의 이름이 궁금해요...";
	public string same_name = "이미 누군가 사용하고 있는 이름입니다.";
	public string long_name = "이름이 너무 길군요.";
	
	#region MonoBehaviour Functions
	
	void Start () {
		MainDataManager.GetEquipCharManager().B(MEB.WBB.E, gameObject, gogoNext);
	}
	
	#endregion
	
	#region static function
	/// <summary>
	/// Counts chars below 128 as 1 and others as 2: "abc" gives 3, and three Hangul syllables give
	/// 6. A surrogate pair is two UTF-16 chars and counts as 4.
	/// </summary>
	public static int GetStringLength(string s) {
		int len = 0;
		
		foreach(char c in s) {
			int i = (int)c;
			if (i < 128) {
				len++;
			} else {
				len += 2;
			}
		}
		
		return len;
	}
	#endregion

	#region private field
	public void BTN_updateUserName() {
		string name = nameInput.text;
		if (string.IsNullOrEmpty(name)) {
			messageLabel.text = MR.B(no_name);
			nameInput.text = string.Empty;
			return;
		}
		
		// The limit of 14 allows 14 ASCII chars or 7 Hangul syllables.
		if (GetStringLength(name) > 14) {
			messageLabel.text = MR.B(long_name);
			return;
		}
		// The placeholder is replaced in the string MR.B returns, and _updateUserName becomes the
		// confirm callback.
		confirm(MR.B("[00FF00]_USER_NAME_[-]\n이 이름으로 결정하시겠습니까?").Replace("_USER_NAME_", name), new System.Action(_updateUserName));
	}
	public void _updateUserName() {
		// Reads the input again when the name is confirmed, and sets it on the object gmq returns
		// before calling B.
		string name = nameInput.text;
		
		UserLoginInfo info = MainDataManager.GetEquipCharManager().gmq();
		info.USER_NAME = name;
		
		MainDataManager.GetToolManager().B(name, next);
	}
		
	public void alertOk() {
		msgPopupLayer.SetActive(false);
	}
	
	public void confirmOk() {
		msgPopupLayer.SetActive(false);
		// confirm must have run first, or confir_cb is null.
		confir_cb();
	}
	public void confirmCancel() {
		msgPopupLayer.SetActive(false);
	}
	
	public void alert(string msg) {
		msgLabel.text = msg;
		alertLayer.SetActive(true);
		confirmLayer.SetActive(false);
		msgPopupLayer.SetActive(true);
	}
	
	public void confirm(string msg, System.Action cb ) {
		msgLabel.text = msg;
		confir_cb = cb;
		alertLayer.SetActive(false);
		confirmLayer.SetActive(true);
		msgPopupLayer.SetActive(true);
	}
	
	
	public void next(VLB ret) {
		// Failure codes other than these two return without any message.
		if (!ret.RESULT) {
			if (ret.RESULT_CODE == "PROHIBITE_NAME") {
				alert(MR.B("사용할 수 없는 단어가 포함된 이름입니다."));
				messageLabel.text = MR.B("다른 이름을 사용해주세요.");
				nameInput.text = string.Empty;	
			} else if (ret.RESULT_CODE == "SAME_NAME_EXIST") {
				alert(MR.B(same_name));
				messageLabel.text = MR.B(same_name);
				nameInput.text = string.Empty;	
			}
			return;
		}
		nameUpdated = true;
		
		MainDataManager.GetEquipCharManager().B(MEB.VBB.B);
		
	}
	
	void gogoNext() {
		// Acts only once per successful update and resets the flag, so calls before a successful
		// update do nothing.
		if (nameUpdated) {
			nameUpdated = false;
			GameObject.Find("TutorialManager").SendMessage("NextTutorial");
		}
	}
	#endregion
}
