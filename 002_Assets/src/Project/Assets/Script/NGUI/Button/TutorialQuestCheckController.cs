/*
 * Checks whether a tutorial quest goal is already met and picks the next tutorial step from the
 * answer. The first Update dispatches on clear_type. Some goals are read from the unit returned by
 * gla(2) or from the base camp; others are asked of the equip manager, which answers through a
 * callback. A met goal leads to doneProcess and doneNextTutorial, an unmet one to doingProcess and
 * doingNextTutorial. Start registers doneProcess with the equip manager under WBB.K, and both
 * outcomes remove that registration before they advance the TutorialManager.
 */
using UnityEngine;
using GameCore;

public class TutorialQuestCheckController : MonoBehaviour {

	public GameObject doingNextTutorial;
	public GameObject doneNextTutorial;
	public string clear_type;
	private bool flag = false;

	private bool is_level_guide = false;

	// Use this for initialization
	void Start () {
		MainDataManager.GetEquipCharManager().B( A.MEB.WBB.K, gameObject, new A.MEB.YBB(doneProcess) );
	}
	
	// Update is called once per frame
	void Update () {

		if(!flag){
			flag = true;
			checkQuest();
		}

	}

	private void checkQuest(){

		// A clear_type that matches none of these cases does nothing, and the step does not
		// advance here.
		switch(clear_type){
		case "SKILL_UP":
				skill_up();
		break;

		case "UNIT_BUILDUP":
			unit_buildup();
		break;

		case "UNIT_RANKUP":
			unit_rankup ();
		break;
				
		case "UNIT_UPGRADE":
			unit_upgrade();
		break;

		case "UNIT_JOBCHANGE":
			unit_jobchange();
		break;
			
		case "CAMP_INSTALL":
			camp_install();
		break;
			
		case "MEMBERSHIP":
		case "ARENA":
		case "CONVERSATION":
			checkQuestCondition();
		break;
		
		}
	}



	//퀘스트 체크
	private void checkQuestCondition(){	
		checkQuestCondition(string.Empty);
	}

	private void checkQuestCondition(string check_type){
		// An empty check_type goes to J, a named one goes to D with that type, and both report
		// back to cbCheckQuestCondition.
		if(check_type != string.Empty){
			MainDataManager.GetEquipCharManager().D (check_type, cbCheckQuestCondition);
		}else{
			MainDataManager.GetEquipCharManager().J (cbCheckQuestCondition);
		}
		
	}

	private void cbCheckQuestCondition( A.VLB r ){
		
		// On success a level guide finishes the step here. Otherwise only LB("DONE") is called,
		// and this method does not advance the step.
		if (r.RESULT) {
			if(is_level_guide){ //레벨 퀘스트인 경우 병사를 육성시키고, 불러온다.
				doneProcess();
			}else{
				MainDataManager.GetEquipCharManager().LB ("DONE");
			}

		} else {
			// A failed query only shows a toast, and the tutorial stays on this step.
			MainViewController.ToastAlert ( Localizer.Translate( "퀘스트 정보 조회 중 오류가 발생하였습니다." ) );
		}
	}
	


	private void doneProcess(){
		MainDataManager.GetEquipCharManager().C( A.MEB.WBB.K , gameObject , new A.MEB.YBB(doneProcess) );
		GameObject.Find ("TutorialManager").SendMessage("setNextTutorial",doneNextTutorial);
		GameObject.Find ("TutorialManager").SendMessage("NextTutorial");
	}

	private void doingProcess(){
		MainDataManager.GetEquipCharManager().C( A.MEB.WBB.K , gameObject , new A.MEB.YBB(doneProcess) );
		GameObject.Find ("TutorialManager").SendMessage("setNextTutorial",doingNextTutorial);
		GameObject.Find ("TutorialManager").SendMessage("NextTutorial");
	}

	//병사육성 확인
	private void skill_up(){
		
		bool flag = false;
		UnitInfo unitInfo = MainDataManager.GetBattleManager().gla(2);
		
		if (unitInfo != null) {			
			// A talent, active skill or passive skill level above 0 counts as skilled up.
			if( unitInfo.TALENT_LV > 0 || unitInfo.ACTIVE_SKILL_LV > 0 || unitInfo.PASSIVE_SKILL_1_LV > 0 || unitInfo.PASSIVE_SKILL_2_LV > 0 || unitInfo.PASSIVE_SKILL_3_LV > 0 || unitInfo.PASSIVE_SKILL_4_LV > 0 ){
				flag = true;
			}
		} 
		
		if(flag){
			
			// is_level_guide has to be set before the query, because cbCheckQuestCondition reads
			// it when the answer comes back.
			if( MainDataManager.open_check_type == MainDataManager.OPEN_CHECK_TYPE.ACCOUNT_LV) { //스킬업이 완료가 되고 open_check_type 이 최초로그인에서 오픈된 경우, 
				//레벨 보상 진행을 위해 퀘스트 리로딩
				is_level_guide = true;
				checkQuestCondition("SKILL_POINT");
			}else{	//기존 완료 로직.
				checkQuestCondition();
			}

		}else{
			doingProcess();
		}
	}
	//강화 확인
	private void unit_buildup(){
		int user_seq = 2;	//2번개체로 조회
		
		UnitInfo unitInfo = MainDataManager.GetBattleManager().gla (user_seq);

		// A rank above 1 or full build-up points both count as done. For example, RANK 1 with
		// BUILDUP_PT 5 of a maximum of 5 passes.
		if (unitInfo != null && (unitInfo.RANK > 1 || unitInfo.BUILDUP_PT == unitInfo.BUILDUP_PT_MAX ) ) {
			doneProcess();
		} else {
			doingProcess();
		}
	}

	//각성 확인
	private void unit_rankup(){
		int user_seq = 2;	//2번개체로 조회
		
		UnitInfo unitInfo = MainDataManager.GetBattleManager().gla (user_seq);

		if (unitInfo != null && unitInfo.RANK > 1 ) {
			doneProcess ();
		} else {
			doingProcess ();
		}
	}

	//진화확인
	private void unit_upgrade(){
		MainDataManager.GetEquipCharManager().D ("UNIT_UPGRADE", onUpgradeChecked);
	}
	//전직확인
	private void unit_jobchange(){
		MainDataManager.GetEquipCharManager().J (onJobChangeChecked);
	}

	private void camp_install(){
		A.UserBaseCamp openCityData = MainDataManager.GetUnionSkillManager().GetMyBaseCamp();
		
		// A USER_SEQ of 0 or less means there is no camp, and it is handled the same as not yet
		// installed.
		if( openCityData.USER_SEQ > 0){
			if(openCityData.STATUS == "INSTALLED"){
				doneProcess ();
			}else{
				doingProcess ();
			}
		}else{
			doingProcess ();
		}

	}

	
	private void onUpgradeChecked(A.VLB r){
		

		if (r.RESULT) {
			doneProcess();
		} else {
			doingProcess ();
		}
	
	}

	private void onJobChangeChecked(A.VLB r){
		
		// A positive job-change answer still has to pass the general quest check before the step
		// counts as done.
		if(r.RESULT){
			checkQuestCondition();
		}else{
			doingProcess ();
		}
		
	}

}
