/*
 * Ticks one of five language checkboxes to match UserData.LANG_TYPE. For each language, a handler
 * asks for confirmation through the MainViewController on the 00_Common object, then calls B on
 * the equip-char manager with that language code and cbLangType.
 */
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
		// The grid is repositioned once, 0.3 seconds after Start.
		Util.GameExtensions.InvokeDelayed(this, delegate()
		{
			grid.Reposition();
		}, 0.3f);
	}

	void OnEnable()
	{
		setButton ();
	}

	/// <summary>
	/// Each box is checked by exact match on "ja", "en", "ko", "zh-TW" or "th"; any other code
	/// leaves all five unchecked. This runs on enable and is also passed as confirm's second
	/// callback, which redraws the boxes from the stored language.
	/// </summary>
	void setButton()
	{
		UserData user = MainDataManager.getUserData ();

		string type = user.LANG_TYPE;

		JapanBtnLayer.isChecked = (type == "ja");
		EnBtnLayer.isChecked = (type == "en");
		KoreaBtnLayer.isChecked = (type == "ko");

		TaiwanBtnLayer.isChecked = (type == "zh-TW");
		ThailandBtnLayer.isChecked = (type == "th");
	}

	void setLangType_ja()
	{
		GameObject.Find ("00_Common").GetComponent<MainViewController> ().confirm (GameCore.Localizer.Translate ("선택한 언어로 변경하겠습니까?"), delegate() {
			MainDataManager.GetEquipCharManager().B("ja", cbLangType, true);
		}, setButton);
	}

	void setLangType_en()
	{
		GameObject.Find ("00_Common").GetComponent<MainViewController> ().confirm (GameCore.Localizer.Translate ("선택한 언어로 변경하겠습니까?"), delegate() {
			MainDataManager.GetEquipCharManager().B("en", cbLangType, true);
		}, setButton);
	}

	void setLangType_ko()
	{
		GameObject.Find ("00_Common").GetComponent<MainViewController> ().confirm (GameCore.Localizer.Translate ("선택한 언어로 변경하겠습니까?"), delegate() {
			MainDataManager.GetEquipCharManager().B("ko", cbLangType, true);
		}, setButton);
	}

	void setLangType_zh_TW()
	{
		GameObject.Find ("00_Common").GetComponent<MainViewController> ().confirm (GameCore.Localizer.Translate ("선택한 언어로 변경하겠습니까?"), delegate() {
			MainDataManager.GetEquipCharManager().B("zh-TW", cbLangType, true);
		}, setButton);
	}

	void setLangType_th()
	{
		GameObject.Find ("00_Common").GetComponent<MainViewController> ().confirm (GameCore.Localizer.Translate ("선택한 언어로 변경하겠습니까?"), delegate() {
			MainDataManager.GetEquipCharManager().B("th", cbLangType, true);
		}, setButton);
	}

	private void cbLangType(A.VLB ret)
	{
	}
}
