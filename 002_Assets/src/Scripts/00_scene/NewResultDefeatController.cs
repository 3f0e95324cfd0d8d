/*
 * Plays the defeat result sequence. After caching the managers it waits 0.2 seconds, shows the
 * first step and submits the stage result. On the reply it waits 2.5 seconds to show the gold,
 * then one more second to show the buttons. Each button sets a destination with IB where needed
 * and loads LoadingScene through WorldMap. Start also records DEFEAT under RESULT_CHK and shows
 * either the drop button set or the normal one.
 */
using UnityEngine;
using A;

public class NewResultDefeatController : MonoBehaviour
{

	public GameObject Step1Layer;
	public GameObject Step2Layer;
	public GameObject Gold;
	
	public GameObject buttonLayer;
	public GameObject NormalBtnLayer;
	public GameObject DropBtnLayer;
	public UILabel StageNameLabel;
	
	
	private QY stageDataMgr;
	private MEB userInfoDataMgr;
	private A.TBB unitDataMgr;
	private EU battleDataMgr;
	
	private FLB br;
	private int wave = -1;
	// Use this for initialization
	void Start ()
	{
		InitDataManager();

		// The two layers take opposite values of the same gja() result, so exactly one of them is
		// active.
		DropBtnLayer.SetActive(MainDataManager.GetQuestManager().gja());
		NormalBtnLayer.SetActive(!MainDataManager.GetQuestManager().gja());


		GameCore.PlayerPrefsUtil.SetString("RESULT_CHK", "DEFEAT", false, false);
	}
	
	private void InitDataManager()
	{
		stageDataMgr = MainDataManager.GetQuestManager();
		userInfoDataMgr = MainDataManager.GetEquipCharManager();
		unitDataMgr = MainDataManager.GetBattleManager();
		battleDataMgr = MainDataManager.GetLeagueManager();

        Util.GameExtensions.InvokeDelayed(this, battleEnd, 0.2f);
	}
	
	private void battleEnd()
	{
		wave = battleDataMgr.E();
		// The value from E() is discarded here, so the report in stageBattleEnd always sends wave
		// 1.
		wave = 1; // 항상 1 wave여야 됨
		
		showResultGrade();
		stageBattleEnd();
	}
	
	public void showResultGrade()
	{
		Step1Layer.SetActive(true);
	}

	private void stageBattleEnd()
	{
		battleDataMgr.ChangeSkillNo(null);	
		
		int stage = GameCore.PlayerPrefsUtil.GetInt("BATTLE_STAGE");
		int theme = GameCore.PlayerPrefsUtil.GetInt("BATTLE_THEME");
		int damage = battleDataMgr.myTotalDamage;
		string myUsedHeroSkillNoList = BattleScript.instance.getUsedHeroNoAndSkillNoString();
		stageDataMgr.D(theme, stage, wave, damage, myUsedHeroSkillNoList, displayResultStage);


		// The stage name is filled in right away, without waiting for the reply to the request
		// above.
		StageInfo info = MainDataManager.GetQuestManager().git(stage);
		StageNameLabel.text = info.STAGE_NAME;
	}

	private void displayResultStage(FLB br)
	{
		unitDataMgr.B(A.TBB.GZ.B);
		userInfoDataMgr.B(MEB.VBB.G);
		unitDataMgr.B(A.TBB.GZ.E);
		// showStep2 reads br.GOLD, so br must be stored before it runs. The 2.5-second delay is
		// scheduled only after this assignment.
		this.br = br;

        Util.GameExtensions.InvokeDelayed(this, showStep2, 2.5f);
	}
	
	private void showStep2()
	{
		Step1Layer.SetActive(false);
		Step2Layer.SetActive(true);
		setValue(Gold, br.GOLD);

        Util.GameExtensions.InvokeDelayed(this, showBtns, 1f);
	}
	
	private void showBtns()
	{
		buttonLayer.SetActive(true);
	}
	
	private void setValue(GameObject go, int val)
	{
		go.SetActive(true);
		NumberSpinner ns = go.GetComponentInChildren<UILabel>().GetComponent<NumberSpinner>();
		if (ns != null) {
			ns.BeInterpolatedTo( val); 
		} else {
			UILabel returnLabel = go.GetComponentInChildren<UILabel>();
			// Positive values get a plus sign: 150 shows "+150", while 0 and -5 show as "0" and
			// "-5".
			string returnString = val > 0 ? "+" + val : val + "";
			returnLabel.text = returnString;
		}
	}
	
	public void returnToStage()
	{
		MainDataManager.GetEquipCharManager().IB("STAGE_LIST");
		MainDataManager.GetEquipCharManager().gpa(GameCore.PlayerPrefsUtil.GetInt("BATTLE_STAGE"));
		WorldMap();
	}

	public void retryStage() {
		MainDataManager.GetEquipCharManager().IB("STAGE");
		MainDataManager.GetEquipCharManager().gpa(GameCore.PlayerPrefsUtil.GetInt("BATTLE_STAGE"));
		WorldMap();
	}
	
	public void goLobby()
	{
		MainDataManager.GetEquipCharManager().IB("LOBBY");
		WorldMap();
	}
	
	private void confirmStage()
	{
		WorldMap();
	}
	
	private void WorldMap()
	{
		MainDataManager.GetQuestManager().B(false);
		MainDataManager.GetLeagueManager().I("BATTLE");
		MainDataManager.LoadLevel("LoadingScene");
	}
}
