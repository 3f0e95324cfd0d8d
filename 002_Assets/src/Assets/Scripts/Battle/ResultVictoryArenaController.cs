using UnityEngine;
using Util;

public class ResultVictoryArenaController : MonoBehaviour {
	BattleDataManager battleDataMgr;
	ArenaResultInfo battleResult;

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
		battleDataMgr = MainDataManager.BattleManager();
	}
	
	void battleEnd() {
		alive_myunit_cnt = battleDataMgr.GetAliveMyUnitCnt();
		int total_my_unit_cnt = battleDataMgr.GetTotalMyUnitCnt();
		alive_helper_cnt = battleDataMgr.GetAliveHelperUnitCnt();

		grade = 4 - (total_my_unit_cnt - alive_myunit_cnt);
		if( battleDataMgr.GetMaxContinueVictoryCnt() > 0 || (alive_myunit_cnt == 0 && alive_helper_cnt > 0) )
			grade = 1;

		LogUtil.Log("BATTLE END!! :"+battleDataMgr.isLeagueBattle + "  " + grade);

		showResultGrade();


		leagueBattleEnd();
	}

	public void showResultGrade()
	{	
		BattleUserInfo_S info = MainDataManager.BattleManager().GetUserBattleInfo();
		
		foreach(UILabel lb in gradeObject) 
		{
			lb.gameObject.SetActive(false);
			string oriFormat = StringUtil.GetI18nString(lb.text);
			oriFormat = oriFormat.Replace("_NAME_", info.USER_NAME);
			lb.text = oriFormat;
			LogUtil.Log("text : " + lb.text);
		}
		
		gradeObject[grade-1].gameObject.SetActive(true);
		GameObject gradeObj = gradeSpr[grade-1];
		
		gradeObj.gameObject.SetActive(true);

	}
	
	void leagueBattleEnd() {
		long history_arena_seq = battleDataMgr.GetFiHistoryArenaSeq();
		int continue_victory_cnt = battleDataMgr.GetContinueVictoryCnt();
		string replay_data = BattleScript.instance.fti();

		battleDataMgr.InitArenaBattle(history_arena_seq, grade, continue_victory_cnt, replay_data,
		new BattleDataManager.ArenaResultListener(displayResultStageWin));
	}
	
	void displayResultStageWin(ArenaResultInfo br) {
		battleDataMgr.SetFiResultHistoryArenaSeq(br.HISTORY_ARENA_SEQ, br.TARGET_HISTORY_ARENA_SEQ);
		MainDataManager.GetBattleManager().B(A.TBB.GZ.B);
		MainDataManager.UserManager().SetUserValue(UserDataManager.UserValueType.CASH);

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
		LogUtil.Log("################ LOAD WORLD MAP!! ");
		MainDataManager.BattleManager().InitSSList("BATTLE");
		MainDataManager.LoadScene("LoadingScene");
	}
}
