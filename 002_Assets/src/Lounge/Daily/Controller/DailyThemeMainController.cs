/*
 * Lays out the daily-dungeon tiles and refreshes which ones are open. Start draws the tiles and
 * then requests the open list. OnEnable requests it again. The callback closes every tile, then
 * opens each listed theme. If gjd returns a theme, it enters that theme and clears it.
 */
using UnityEngine;
using System.Collections.Generic;
using Util;

public class DailyThemeMainController : MonoBehaviour {
	// 속도 조절
	public float moveTime = 0.3f;

	// 테마 레이어
	public GameObject themeLayer;
	public GameObject themeObject;
	
	// 테마 모음
	private A.StageClearInfo lastTheme;
	private Dictionary<int,DailyThemeInfoController> themeInfoDic;

	// 모험 레이어
	public GameObject adventureLayer ;

	// 첫화면 인지
	private bool first = true;

	// Use this for initialization
	void Start () {
		// 테마 그리기
		drawThemes();
		
		// 오픈 여부에 따른 체크
		checkOnOff();
	}

	void OnEnable () {
		checkOnOff();
	}

	void checkOnOff(){
		// OnEnable runs before Start, so this guard skips the first request, and Start makes it
		// after drawing.
		if(themeInfoDic == null){return;}
		MainDataManager.GetQuestManager().B(new System.Action<List<A.StageClearInfo>>(checkOnOff));
	}

	void checkOnOff(List<A.StageClearInfo> list){
		lastTheme = null;
		foreach(KeyValuePair<int, DailyThemeInfoController> item in themeInfoDic){
			item.Value.setOpen(false);
		}
		foreach(A.StageClearInfo theme in list){
			// lastTheme ends as the first list entry. An empty list leaves it null.
			if(lastTheme == null){ lastTheme = theme; }
			themeInfoDic[theme.THEME].setOpen(true);
		}

		checkStage();

		// 오픈던전이 선택 되어있으면 입장
		A.ThemeInfo openTheme = MainDataManager.GetQuestManager().gjd();
		if(openTheme != null){
			themeInfoDic[openTheme.THEME].enterTheme();
			// 이후 처리
			MainDataManager.GetQuestManager().C((A.ThemeInfo)null);			
		}
		// Runs only for the first callback. Here setNowCenter with enter false only zeroes
		// moveTime.
		if(first){
			first = false;
			setNowCenter(lastTheme.THEME, false);	
		}
	}

	// 테마 그리기
	void drawThemes(){
		themeInfoDic = new Dictionary<int, DailyThemeInfoController>();
		
		List<A.ThemeInfo> themes = MainDataManager.GetQuestManager().D ();
		foreach(A.ThemeInfo theme in themes){
			GameObject go = (GameObject)Instantiate(themeObject);
			go.transform.parent = themeLayer.transform;
			go.transform.localPosition = new Vector3(theme.POS_X,theme.POS_Y, 0.0f);
			go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			DailyThemeInfoController themeCtr = go.GetComponent<DailyThemeInfoController>();
			themeCtr.setTheme(theme);
			themeInfoDic[theme.THEME] = themeCtr;
		}
	}

	// 현재 가운데 위치
	void setNowCenter(int theme, bool enter){
		// 속도 지정
		moveTime = 0.0f;
		// 바로 설정
		GameExtensions.InvokeDelayed(this, delegate() {
			if(enter){
				DailyThemeInfoController themeCtr = themeInfoDic[theme];
				themeCtr.enterTheme();
			}
		}, 0.1f);		
	}

	// 스테이지 건설
	void checkStage(){
		// 최근에 클리어한 스테이지 확인
		MainDataManager.temp.setStagePacketCheck("");
	}
}
