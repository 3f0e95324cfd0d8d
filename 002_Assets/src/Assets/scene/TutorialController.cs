/*
 * Picks the tutorial manager prefab to start and reports tutorial progress. On the first start,
 * when FX.chm is set and the login type is 1, OnEnable reaches checkTutorial only after the
 * Firebase manager's B calls back. checkTutorial retries each second until the tool manager
 * exists, then passes doTutorial to its B. The sub index is saved under a per-user TUTORIAL_ key,
 * which StartTutorialManager reads to replace any object named TutorialManager with a prefab from
 * Resources/NewTutorial. BTN_next reports the next index, again with doTutorial as the callback.
 */
using UnityEngine;
using Belvoto;
using A;
using GameCore;
using Util;

public partial class TutorialController : MonoBehaviour {
	public DialogueController dialogueController;
	/// <summary>
	/// BTN_next acts only while this is true and clears it on first use.
	/// </summary>
	bool is_t = true;

	// 지금 튜토리얼 내용들
	TutorialInfo nowTutorial;

	GameObject lastLayer;

	// Use this for initialization
	void OnEnable () {
		if(!MainDataManager.is_started){
			if(FX.chm){
				if(MainDataManager.GetFirebaseManager().mLoginType == 1){
					// CHECK_LEAD_LINE stays set only while B's callback is pending. The callback
					// deletes it before calling checkTutorial.
					PlayerPrefsUtil.SetInt ("CHECK_LEAD_LINE", 1, true);
					MainDataManager.GetFirebaseManager().B(() =>
					{
						PlayerPrefsUtil.DeleteKey ("CHECK_LEAD_LINE", true);
						checkTutorial();
					}, true);
				}else{
					checkTutorial();
				}
			}else{
				checkTutorial();
			}
		}else{
			checkTutorial();
		}
		// Set after the branch, so only the first enable can take the login-type path.
		MainDataManager.is_started = true;
	}


	// 물어보자
	public void checkTutorial(){
		if(base.gameObject == null || !base.gameObject.activeSelf){
			GameLog.Print("###############################");
			GameLog.Print("ERROR 발생가능성 있는 부분");
			GameLog.Print("###############################");
			return;
		}

		if(MainDataManager.GetToolManager() != null){
			MainDataManager.GetToolManager ().B (doTutorial);
		}else{
			GameExtensions.InvokeDelayed (this, checkTutorial, 1f);
		}
	}
	
	public void doTutorial(TutorialInfo tutorial){
		if(tutorial == null ){
			return;
		}
		nowTutorial = tutorial;
		if(tutorial.MAIN_TUTO_IDX == 0){
			// With main index 0 and sub index -10, the code saves 1 under the user's key and sends
			// progress (0, 1, "DOING") with an empty callback. It then sets the sub index to 1, so
			// checkTutorial2 also stores 1.
			if(tutorial.SUB_TUTO_IDX == -10){
				long uSEQ = MainDataManager.GetEquipCharManager().gmq().USER_SEQ;
				PlayerPrefsUtil.SetInt ("TUTORIAL_" + uSEQ , 1, false);
				MainDataManager.GetToolManager().C(0, 1, "DOING", (r) =>{
				});
				tutorial.SUB_TUTO_IDX = 1;
			}

			checkTutorial2();
			dialogueController.gameObject.SetActive(false);

		}else{
			StartTutorialManager();
		}
	}
	
	// 튜토리얼 출력
	private void showNpc(TutorialInfo tuto){
		// 대화창 가져오가(튜토 NPC)
		dialogueController.gameObject.SetActive(true);
		dialogueController.setTutorial(tuto); 	// 대화 만들기
	}

	public void BTN_next(){
		if(is_t){
			is_t = false;
			// CHECK BUTTON
			MainDataManager.GetToolManager().C(nowTutorial.MAIN_TUTO_IDX, nowTutorial.NEXT_TUTO_IDX, doTutorial);
			// On -99, the child named after MAIN_TUTO_IDX (for example "2") is destroyed and gjk
			// is called only if that child existed. checkTutorial2 then runs.
			if(nowTutorial.NEXT_TUTO_IDX == -99){
				GameObject lastTutorial =  FindChild(gameObject, nowTutorial.MAIN_TUTO_IDX + "");
				if(lastTutorial != null){
					Destroy(lastTutorial);
					MainDataManager.GetToolManager().gjk ();
				}

				checkTutorial2 ();
			}
		}

	}

	public void endTutorial(){
		MainDataManager.GetToolManager ().B (nowTutorial.MAIN_TUTO_IDX, (result) => {
			GameObject lastTutorial =  FindChild(gameObject, nowTutorial.MAIN_TUTO_IDX + "");
			if(lastTutorial != null){
				Destroy( lastTutorial );
				MainDataManager.GetToolManager ().gjk ();
			}
		});
	}

	/// <summary>
	/// Saves nowTutorial's sub index, or reads the saved one when nowTutorial is null. A value
	/// above 0 starts a manager only if no TutorialManager object exists yet.
	/// </summary>
	void checkTutorial2(){
		long uSEQ = MainDataManager.GetEquipCharManager ().gmq().USER_SEQ;
		int tuto = 0;
		if(nowTutorial != null){
			tuto = nowTutorial.SUB_TUTO_IDX;
			PlayerPrefsUtil.SetInt ("TUTORIAL_" + uSEQ , tuto, false );
		} else {
			tuto = PlayerPrefsUtil.GetInt ( "TUTORIAL_" + uSEQ );
		}

		if(tuto > 0){
			if(GameObject.Find("TutorialManager") == null){
				StartTutorialManager();
			}
		}
	}

	private void StartTutorialManager(){
		GameObject oldManager = GameObject.Find("TutorialManager");
		if(oldManager != null){
			oldManager.SendMessage ("DestoryThis");
		}

		long uSEQ = MainDataManager.GetEquipCharManager ().gmq().USER_SEQ;
		int tuto = PlayerPrefsUtil.GetInt ( "TUTORIAL_" + uSEQ );
		if(tuto < 0){
			return;
		}
		string managerName = getTutorialManagerName(tuto);
		if(managerName != string.Empty){
			GameObject tutorialManager = (GameObject)Instantiate(Resources.Load ("NewTutorial/" + managerName, typeof(GameObject)));
			tutorialManager.name = "TutorialManager";
		}

	}

	/// <summary>
	/// Index 3, 4, 5 or 6 all give c_TutorialManager_03. Index 0 gives the ja variant when MR.B()
	/// returns "ja", and any other index gives an empty name, so nothing is loaded.
	/// </summary>
	private string getTutorialManagerName(int tutorial_idx){
		string returnValue = string.Empty;
		switch(tutorial_idx){
		case 0 :
			if(MR.B() == "ja"){
				returnValue = "c_TutorialManager_0_ja";
			}else{
				returnValue = "c_TutorialManager_00";
			}
			break;
		case 1 : returnValue = "c_TutorialManager_01_NoUnit"; break;
		case 2 : returnValue = "c_TutorialManager_02"; break;
		case 3 : 
		case 4 : 
		case 5 : 
		case 6 : returnValue = "c_TutorialManager_03"; break;
		}
		
		return returnValue;
	}


}
