/*
 * Runs the arena victory screen. 0.2 seconds after Start it grades the win, shows the matching
 * grade label and sprite, and reports the result to the league manager. The reply sets the honor
 * and badge counters, and after short delays the continue-victory count and then the buttons
 * appear.
 */
using UnityEngine;
using Util;
using GameCore;

public class ResultVictoryArenaController : MonoBehaviour {
	A.EU battleDataMgr;
	A.ILB battleResult;

	public UILabel Honor;
	public UILabel A_Badge;
	public UILabel ContinueVictoryLabel;

	public float firstBtnDelay = 2f;
	public float secondBtnDelay = 2f;
	int grade = -1;
	int alive_helper_cnt;
	int alive_myunit_cnt;
	public UILabel[] gradeObject;
	public GameObject[] gradeSpr;

	public GameObject btnLayer;
	public GameObject continueVictoryLayer;

	void OnEnable()
	{
		InitDataManager();
	}
	void Start () {
		GameExtensions.InvokeDelayed(this, battleEnd, 0.2f);
	}

	void InitDataManager()
	{
		battleDataMgr = MainDataManager.GetLeagueManager();
	}
	
	void battleEnd() {
		alive_myunit_cnt = battleDataMgr.H();
		int total_my_unit_cnt = battleDataMgr.I();
		alive_helper_cnt = battleDataMgr.J();

		// Grade is 4 minus the units lost, so 4 units with 3 alive gives 3; a positive max
		// continue-victory count, or only helpers surviving, forces grade 1.
		grade = 4 - (total_my_unit_cnt - alive_myunit_cnt);
		if( battleDataMgr.GetMaxContinueVictoryCnt() > 0 || (alive_myunit_cnt == 0 && alive_helper_cnt > 0) )
			grade = 1;

		GameLog.Print("BATTLE END!! :"+battleDataMgr.gcd() + "  " + grade);

		showResultGrade();


		// Must come after the grade computation, because the grade is sent with the result.
		leagueBattleEnd();
	}

	public void showResultGrade()
	{	
		A.ANB info = MainDataManager.GetLeagueManager().gck();
		
		foreach(UILabel lb in gradeObject) 
		{
			lb.gameObject.SetActive(false);
			// Each label's current text is used as the translation key, and then _NAME_ is
			// replaced with the user name from gck().
			string oriFormat = Localizer.Translate(lb.text);
			oriFormat = oriFormat.Replace("_NAME_", info.USER_NAME);
			lb.text = oriFormat;
			GameLog.Print("text : " + lb.text);
		}
		
		// Grade selects entry grade-1 in both gradeObject and gradeSpr, so grade 3 shows the third
		// entry of each.
		gradeObject[grade-1].gameObject.SetActive(true);
		GameObject gradeObj = gradeSpr[grade-1];
		
		gradeObj.gameObject.SetActive(true);

	}
	
	void leagueBattleEnd() {
		long target_user_seq = battleDataMgr.D();
		int clear_time = BattleScript.instance.GetBattleTime();
		battleDataMgr.E(BattleScript.instance.fti());

		battleDataMgr.B(target_user_seq, grade, clear_time, BattleScript.instance.GetUnitIdxData(),
		new A.EU.PS(displayResultStageWin));
	}
	
	void displayResultStageWin(A.ILB br) {
		battleDataMgr.C(br.HISTORY_ARENA_SEQ, br.TARGET_HISTORY_ARENA_SEQ);
		MainDataManager.GetBattleManager().B(A.TBB.GZ.B);
		MainDataManager.GetEquipCharManager().B(A.MEB.VBB.C);

		battleResult = br;
		setResultNumber(Honor, br.HONOR);
		setResultNumber(A_Badge, br.A_BADGE);

		GameExtensions.InvokeDelayed(this, new System.Action(firstStep), 0.3f);
	}
	
	void setContinueResult() {
		setResultNumber(ContinueVictoryLabel, battleResult.VICTORY_CNT);
	}

	void setResultNumber(UILabel label, int value) {
		NumberSpinner ns = label.GetComponent<NumberSpinner>();
		if(ns != null) {
			// Resetting to 0 makes the spinner count up from zero, whereas setAddResultNumber
			// continues from the spinner's current value.
			ns.SetValueNow(0);
			ns.BeInterpolatedTo(value);	
		}
		else {
			label.text = "+" + value;
		}
	}

	void setAddResultNumber(UILabel label, int value) {
		NumberSpinner ns = label.GetComponent<NumberSpinner>();
		if(ns != null) {
			ns.BeInterpolatedTo(value);	
		}
		else {
			label.text = "+" + value;
		}
	}
	
	public void firstStep()
	{
		continueVictoryLayer.SetActive(true);
		setContinueResult();
		GameExtensions.InvokeDelayed(this, delegate() { btnLayer.SetActive(true); }, 0.3f);
	}
		
	public void ok()
	{
		WorldMap();
	}
	
	void WorldMap() {
		GameLog.Print("################ LOAD WORLD MAP!! ");
		MainDataManager.GetLeagueManager().I("BATTLE");
		MainDataManager.LoadScene("LoadingScene");
	}
}
