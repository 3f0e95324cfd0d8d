/*
 * Draws the stages of one theme inside a scrollable panel. setTheme stores the theme and the
 * special flag, sets the clip range, renames and activates the object, then builds one stage
 * object per StageInfo at its POSITION_X/POSITION_Y. The panel then scrolls to a target stage: the
 * last ACTIVE one, or else the last stage. Start hands UserStageInfoChanged to the equip-char
 * manager with USER_STAGE_INFO; when called, it refreshes every drawn stage of the current theme.
 */
using UnityEngine;

using System.Collections.Generic;
using A;

public class StageThemeController : MonoBehaviour {

	/// <summary>
	/// 출력되는 Stage 정보가 담겨짐
	/// </summary>
	public GameObject stageParent;
	/// <summary>
	/// Stage Template
	/// </summary>
	public GameObject stageTemplate;

	/// <summary>
	/// 현재 출력되는 Theme 정보
	/// </summary>
	private ThemeInfo thisTheme;
	/// <summary>
	/// 출력되는 Stage GameObject List
	/// </summary>
	private List<GameObject> stageObjList;
	/// <summary>
	/// 최초 포지션 잡기
	/// </summary>
	private StageController positionStage;

	/// <summary>
	/// 스페셜 스테이지 표시 여부
	/// </summary>
	private bool show_special;

	/// <summary>
	/// 그려진 theme의 y값 저장
	/// </summary>
	private float drawed_y;

	void Start() {
	
		MainDataManager.GetEquipCharManager().B(UserDataManager.DataEvent.USER_STAGE_INFO, this.gameObject, UserStageInfoChanged);

	}


	public void setTheme(ThemeInfo theme, bool show_special) {
		UIPanel up = GetComponent<UIPanel>();


		this.show_special = show_special;
		if( show_special == true ) {
			// The clip height is 380 with special stages shown and 460 without; setPosition later
			// keeps these heights.
			up.clipRange = new Vector4(0, -40f, 0, 380);
		} else {
			up.clipRange = new Vector4( 0, -5f, 0, 460 );
		}
		
		
		thisTheme = theme;
		this.gameObject.name = "Stage_Theme_" + theme.THEME;

		this.gameObject.SetActive(true);
		drawStage();
	}

	void drawStage() {
		// Each draw starts an empty list, so setPositionIndex indexes this draw's stages in
		// stage-list order.
		stageObjList = new List<GameObject>();
		_drawStage();
	}

	void _drawStage() {
		List<StageInfo> stageList = MainDataManager.GetQuestManager().giv(thisTheme.THEME);
		foreach( StageInfo stage in stageList ) {
			makeStage(stage);
		}
		// The panel is reset before its y is read, so drawed_y is the resting position that
		// setPosition clamps against.
		gameObject.GetComponent<UIDraggablePanel>().ResetPosition();
		drawed_y = gameObject.transform.localPosition.y;
		// positionStage persists across draws; the last stage is used only when no ACTIVE stage
		// was found and none was set earlier.
		if( positionStage == null ) {
			positionStage = stageObjList[ stageObjList.Count - 1 ].GetComponent<StageController>();
		}
		setPosition(positionStage);
	}

	void makeStage(StageInfo stage) {
		GameObject newStageObj = Instantiate(stageTemplate) as GameObject;
		newStageObj.transform.parent = stageParent.transform;
		newStageObj.transform.localPosition = new Vector3(stage.POSITION_X, stage.POSITION_Y, -1);
		newStageObj.transform.localScale = new Vector3(1, 1, 1);
		
		newStageObj.SetActive(true);
		
		StageController stageController = newStageObj.GetComponent<StageController>();
		stageController.setStageInfo(stage);
		stageController.setThemeInfo(thisTheme);
		stageController.setUserStageInfo();
		
		stageObjList.Add(newStageObj);
		
		UserStageInfo us = stageController.getUserStageInfo();
		if( us != null ) {
			// A later ACTIVE stage overwrites an earlier one, so the last ACTIVE stage in list
			// order becomes the target.
			if( us.STATUS == "ACTIVE" ) {
				positionStage = stageController;
			}
		}
	}

	public void setPosition(StageController stageController) {
		UIPanel up = GetComponent<UIPanel>();
		float y = stageController.transform.localPosition.y;
		// y is capped at -drawed_y, then raised to at least 140. With drawed_y = -300, a stage at
		// 500 gives 300, and one at 60 gives 140.
		if( drawed_y > (y * -1) ) {
			y = (drawed_y * -1);
		}
		if (y <= 140f)
		{
			y = 140f;
		}
		if (show_special == true)
		{
			// Panel y and clip center move oppositely, so their sum stays -40 with special stages
			// and -4 without; y = 300 gives position -300 and center 260 or 296.
			gameObject.transform.localPosition = new Vector3( gameObject.transform.localPosition.x, (0 - y), gameObject.transform.localPosition.z );
			up.clipRange = new Vector4( 0, y - 40f, 0, 380 );
		}
		else {
			gameObject.transform.localPosition = new Vector3( gameObject.transform.localPosition.x, (0 - y), gameObject.transform.localPosition.z );
			up.clipRange = new Vector4( 0, y - 4f, 0, 460 );
		}
		
		
		// Remembered so that the no-argument setPosition and the next draw reuse this stage.
		positionStage = stageController;

	}

	public void setPositionIndex(int idx) {
		setPosition(stageObjList[idx].GetComponent<StageController>());
	}

	public void setPosition() {
		setPosition(positionStage);
	}

	void UserStageInfoChanged () {

		int currentTheme = MainDataManager.GetEquipCharManager().gmo();

		// Refreshes only if this object drew the theme the equip-char manager currently reports
		// and stages exist; other theme objects ignore the change.
		if( thisTheme != null && thisTheme.THEME == currentTheme && stageObjList != null ) {
			foreach( GameObject s in stageObjList ) {

				StageController stageController = s.GetComponent<StageController>();
				stageController.setUserStageInfo();
			}
		}
	}

}
