/*
 * Builds the stage list view for the current theme. setThemeStageList reads the current theme; for
 * a SPECIAL theme it switches to the theme for its PRE_THEME. It then runs setBackground and
 * checkStage, and starts a request whose callback calls showStage. showStage replaces the
 * previously instantiated stage template and opens any pending stage slot. It also decides from
 * the theme's clear record whether the special-stage layer is shown.
 */
using UnityEngine;

using System.Collections.Generic;
using A;

public class StageMainController : MonoBehaviour {

	public UILabel themeTitle;
	public GameObject StageListLayer;
	public GameObject stageTemplate;
	public GameObject SpecialStageLayer;

	public ThemeThumbController themeThumb;

	public Dictionary<int, StageThemeController> themeMap;

	/// <summary>
	/// 현재 그려진 스테이지 테마 정보 (테마 변경시 갱신되기 위함)
	/// </summary>
	private ThemeInfo drawedTheme;
	/// <summary>
	/// Instance built by the last showStage; destroyed before the next is made, so each call leaves
	/// one template instance under StageListLayer.
	/// </summary>
	private GameObject drawedStageObj;

	void OnEnable() {

	}

	public void setThemeStageList () {

		ThemeInfo theme = MainDataManager.GetQuestManager().giz();

		// A SPECIAL theme is never drawn itself: the ThemeInfo obtained from its PRE_THEME
		// replaces it and is handed to the quest manager.
		if( theme.THEME_TYPE == "SPECIAL" ) {
			theme = MainDataManager.GetQuestManager().C(theme.PRE_THEME);
			MainDataManager.GetQuestManager().B(theme);
		}

		setBackground ();
		checkStage();

		// showStage runs only inside this callback, so drawing waits until the request answers;
		// the callback ignores ret.
		MainDataManager.GetEquipCharManager().B(theme.THEME, (A.MEB.ZBB)delegate(A.VLB ret) {
			showStage(theme);
		});
	}

	void setBackground () {

		ThemeInfo theme = MainDataManager.GetQuestManager().giz();

		// When the current theme is missing or is neither STAGE nor ELITE, the last drawn theme is
		// restored; before the first draw there is nothing to restore.
		if( theme == null || (theme.THEME_TYPE != "STAGE" && theme.THEME_TYPE != "ELITE") ) {
			if( drawedTheme == null ) {
				return;
			}
			theme = drawedTheme;
			MainDataManager.GetQuestManager().B(theme);
		}

	}

	public void showStage(ThemeInfo theme) {
		themeTitle.text = theme.TITLE;

		if( drawedStageObj != null ) {
			Destroy(drawedStageObj);
		}

		GameObject obj = Instantiate(stageTemplate) as GameObject;
		obj.transform.parent = StageListLayer.transform;
		obj.transform.localScale = new Vector3(1, 1, 1);
		obj.transform.localPosition = new Vector3( 165f, 0f, -1f );

		StageThemeController stc = obj.GetComponent<StageThemeController>();

		drawedStageObj = obj;
		drawedTheme = theme;

		//왔다 갔다 스테이지 슬롯 열기 위해 동작하는 것.
		StageInfo selStage = MainDataManager.GetQuestManager().gjf();
		// A pending selected stage is consumed once by clearing it with null. Its slot object,
		// found by the name "Stage_Slot_" plus its STAGE, opens its info only if that object
		// exists and a user record for it was found.
		if( selStage != null ) {
			UserStageInfo sm = MainDataManager.GetEquipCharManager().B(theme.THEME, selStage.STAGE);
			MainDataManager.GetQuestManager().C((StageInfo)null);
			GameObject guideObj = GameObject.Find("Stage_Slot_" + selStage.STAGE);
			
			if( guideObj != null && sm != null ) {
				guideObj.SendMessage("displayStageInfo");
			}
		}
		
		StageClearInfo s = MainDataManager.GetEquipCharManager().gon(theme.THEME);

		bool show_special = false;
		if( s != null ) {
			// Special stages show only for a STAGE theme whose clear record has IS_CLEAR; ELITE
			// themes or a missing record leave it false.
			if( theme.THEME_TYPE == "STAGE" && s.IS_CLEAR == true ) {
				show_special = true;
			}
		}

		stc.setTheme(theme, show_special);
		themeThumb.setTheme(theme);

		SpecialStageLayer.SetActive(show_special);
		if( show_special == true ) {
			ThemeInfo specialTheme = MainDataManager.GetQuestManager().B(theme.THEME);
			List<StageInfo> specialStages = MainDataManager.GetQuestManager().giv(specialTheme.THEME);
			
			// Only the first stage of the special theme is passed to SpecialStageLayer.
			SpecialStageLayer.GetComponent<StageController>().setStageInfo(specialStages[0]);
		}

	}

	void checkStage () {

	}

}
