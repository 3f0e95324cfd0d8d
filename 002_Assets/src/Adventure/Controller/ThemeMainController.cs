/*
 * Builds the adventure theme map and scrolls it so a chosen theme is in view. drawThemes spawns
 * one tile per theme at POS_X/POS_Y and keys each in themeInfoDic by THEME. It also keeps the last
 * theme that has a gon record. The start theme comes from getSelectThemeIdx when that is positive,
 * otherwise from checkStage. setNowCenter then moves themeLayer and its UIPanel clip range after
 * 0.1 s.
 */
using UnityEngine;
using System.Collections.Generic;
using Util;

public class ThemeMainController : MonoBehaviour {
	// 속도 조절
	public float moveTime = 0.3f;

	// 테마 레이어
	public GameObject themeLayer;
	public GameObject themeObject;
	private float leftMax;
	
	private float viewScreenWidth;
	
	// 테마 모음
	private A.StageClearInfo  normalLastTheme ;
	private Dictionary<int,ThemeInfoController> themeInfoDic;
	
	// 모험 레이어
	public GameObject adventureLayer ;

	// Use this for initialization
	void Start () {
		viewScreenWidth = ScreenUtil.C();
		// For example, a viewScreenWidth of 1280 gives leftMax -640, the layer offset used when a
		// theme needs no further shift.
		leftMax = viewScreenWidth / 2 * -1;

		// 테마 그리기
		drawThemes();
	}

	// 테마 그리기
	void drawThemes(){
		themeInfoDic = new Dictionary<int, ThemeInfoController>();

		List<A.ThemeInfo> themes = MainDataManager.GetQuestManager().B ();
		foreach(A.ThemeInfo theme in themes){
			GameObject go = (GameObject)Instantiate(themeObject);
			go.transform.parent = themeLayer.transform;
			go.transform.localPosition = new Vector3(theme.POS_X,theme.POS_Y, 0.0f);
			go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			ThemeInfoController themeCtr = go.GetComponent<ThemeInfoController>();
			themeCtr.setTheme(theme);
			if(MainDataManager.GetEquipCharManager().gon(theme.THEME) != null){ 
				// This is overwritten on each match, so the last theme in list order with a record
				// wins. If none has a record, normalLastTheme stays null.
				normalLastTheme = MainDataManager.GetEquipCharManager().gon(theme.THEME);
			}
			themeInfoDic[theme.THEME] = themeCtr;
		}

		int openTheme = MainDataManager.GetQuestManager().getSelectThemeIdx();
		if(openTheme > 0){
			// 인게임에서 선택하여 입장하여 
			setNowCenter(openTheme, false);	
			MainDataManager.temp.setStagePacketCheck("");
		} else {
			checkStage();	// 로비 시작시
		}
	}

	// 현재 가운데 위치
	void setNowCenter(int theme, bool enter){
		// moveTime is zeroed for the jump and restored inside the delayed callback.
		float lastMoveTime = moveTime;
		// 속도 지정
		moveTime = 0.0f;
		// 바로 설정
		GameExtensions.InvokeDelayed(this, delegate() {
			themeLayer.transform.localPosition = new Vector3(leftMax, themeLayer.transform.localPosition.y, themeLayer.transform.localPosition.z);
			themeLayer.GetComponent<UIPanel>().clipRange = new Vector4(leftMax * -1, themeLayer.GetComponent<UIPanel>().clipRange.y, viewScreenWidth, 0f);
			
			A.ThemeInfo tData = MainDataManager.GetQuestManager().C(theme);
			int left = tData.POS_X;
			float move_left = left * -1;
			// For example, POS_X 900 with leftMax -640 gives move_left -900, which is below -640,
			// so the layer moves to -900 and the clip centre to 900. POS_X 300 leaves both at
			// leftMax.
			if(move_left < leftMax){
				themeLayer.transform.localPosition = new Vector3(move_left, themeLayer.transform.localPosition.y, themeLayer.transform.localPosition.z);
				themeLayer.GetComponent<UIPanel>().clipRange = new Vector4(move_left * -1, themeLayer.GetComponent<UIPanel>().clipRange.y, viewScreenWidth, 0f);
			}
			
			moveTime = lastMoveTime;
			
			if(enter){
				ThemeInfoController themeCtr = themeInfoDic[theme];
				themeCtr.enterTheme();
			}
		}, 0.1f);
	}

	// 스테이지 건설
	void checkStage(){
		string isMovebyBattle = MainDataManager.temp.getStagePacketCheck();
		
		// After a battle, the map returns to the theme of the recently cleared stage if there is
		// one, and the check string is left unchanged.
		if(isMovebyBattle.Equals("BATTLE")){
			A.ThemeInfo wait = MainDataManager.GetQuestManager().getRecentClearStageTheme();	// 방금전 스테이지
			if(wait != null){
				setNowCenter(wait.THEME, false);	// 해당 스테이지로 돌아가도록
			} else {
				setNowCenter(normalLastTheme.THEME, false);					
			}
		} else {
			setNowCenter(normalLastTheme.THEME, false);
			MainDataManager.temp.setStagePacketCheck("");	// 다음 진입시 리셋되도록
		}
	}

	public void setThemeLayer(string mSelect){
	}
}
