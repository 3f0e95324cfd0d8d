using UnityEngine;

public class UserLangTypeController : MonoBehaviour {

	public UICheckbox JapanBtnLayer;
	public UICheckbox EnBtnLayer;
	public UICheckbox KoreaBtnLayer;

	public UICheckbox TaiwanBtnLayer;
	public UICheckbox ThailandBtnLayer;

	public UIGrid grid;

	// Use this for initialization
	void Start () {
		FormatUtil.UnityCallbackSequence(this, delegate()
		{
			grid.Reposition();
		}, 0.3f);
	}

	void OnEnable()
	{
		setButton ();
	}

	void setButton()
	{
		UserData user = MainDataManager.instance.getUserData ();

		string type = user.LANG_TYPE;

		JapanBtnLayer.isChecked = (type == "ja");
		EnBtnLayer.isChecked = (type == "en");
		KoreaBtnLayer.isChecked = (type == "ko");

		TaiwanBtnLayer.isChecked = (type == "zh-TW");
		ThailandBtnLayer.isChecked = (type == "th");
	}

	void setLangType_ja()
	{
		GameObject.Find ("00_Common").GetComponent<MainViewController> ().confirm (StringMgr.instance.getText ("선택한 언어로 변경하겠습니까?"), delegate() {
			MainDataManager.instance.setUserLangType("ja", cbLangType, true);
		}, setButton);
	}

	void setLangType_en()
	{
		GameObject.Find ("00_Common").GetComponent<MainViewController> ().confirm (StringMgr.instance.getText ("선택한 언어로 변경하겠습니까?"), delegate() {
			MainDataManager.instance.setUserLangType("en", cbLangType, true);
		}, setButton);
	}

	void setLangType_ko()
	{
		GameObject.Find ("00_Common").GetComponent<MainViewController> ().confirm (StringMgr.instance.getText ("선택한 언어로 변경하겠습니까?"), delegate() {
			MainDataManager.instance.setUserLangType("ko", cbLangType, true);
		}, setButton);
	}

	void setLangType_zh_TW()
	{
		GameObject.Find ("00_Common").GetComponent<MainViewController> ().confirm (StringMgr.instance.getText ("선택한 언어로 변경하겠습니까?"), delegate() {
			MainDataManager.instance.setUserLangType("zh-TW", cbLangType, true);
		}, setButton);
	}

	void setLangType_th()
	{
		GameObject.Find ("00_Common").GetComponent<MainViewController> ().confirm (StringMgr.instance.getText ("선택한 언어로 변경하겠습니까?"), delegate() {
			MainDataManager.instance.setUserLangType("th", cbLangType, true);
		}, setButton);
	}

	private void cbLangType(ReceiveData ret)
	{
	}
}
