using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Runs one tutorial sequence. In normal mode, progress is stored per user under "TUTORIAL_" +
/// USER_SEQ. Quest and guide modes never write that key and always begin at the first entry.
/// </summary>
public class TutorialManager : MonoBehaviour {
	public GameObject[] start_tutorials;
	public int start_tuto_idx;
	public bool is_quest;
	public bool is_guide;

	private GameObject nowTutorial;
	private GameObject nextTutorial;

	private List<UnityEngine.Object> destory_list;

	//안전용 명령 1번만 들어가기위한..
	private bool end;
	private int tutorial_idx;


	private void Awake(){
		// Buttons stay locked from the first frame. Only setEndTutorial() or doDestroy() unlock
		// them.
		NGUILockButton.setLock(true);
	}
	private void Start () {
		destory_list = new List<UnityEngine.Object> ();

		CheckStart ();


	}

	private void CheckStart(){
		long user_seq = MainDataManager.instance.getUser ().USER_SEQ;
		int tuto_idx = GameCore.PlayerPrefsUtil.GetInt ("TUTORIAL_" + user_seq);

		if(!is_quest){
			if(!is_guide){
				if(tuto_idx >= 0){
					// The stored index is absolute, and start_tuto_idx is the index of the first
					// entry. For example, stored 7 with start_tuto_idx 5 selects entry 2. A
					// negative stored value, such as -99 once finished, starts nothing here.
					int idx = tuto_idx-start_tuto_idx;

					if(idx >= 0 && idx < start_tutorials.Length){
						nowTutorial = start_tutorials [tuto_idx-start_tuto_idx];
					}
					else{
						// Any out-of-range index falls back to the last entry.
						nowTutorial = start_tutorials [start_tutorials.Length - 1];
					}
					StartTutorial ();
				}
			}
		}
		if(is_quest || is_guide){
			nowTutorial = start_tutorials [0];
			StartTutorial ();
		}
	}

	public void addDestroy(UnityEngine.Object obj){
		// Other components can register objects before Start has created the list.
		if(destory_list == null){
			destory_list = new List<UnityEngine.Object>();
		}
		destory_list.Add (obj);
	}

	/// <summary>
	/// Destroys everything registered for the current step and starts an empty list.
	/// </summary>
	public void removeObj(){
		foreach(UnityEngine.Object obj in destory_list){
			Destroy (obj);
		}
		destory_list = new List<UnityEngine.Object> ();
	}

	public void StartTutorial(){
		// Components added for the previous step are removed before the new step is shown.
		// nowTutorial must be non-null.
		removeObj ();
		nowTutorial.SetActive (true);

	}

	//튜토리얼이 다음 시나리오로 넘어갈때 미리 캐싱해놨다가 다음 시나리오를 보여준다.
	public void setNextTutorial(GameObject next){
		nextTutorial = next;
		//튜토리얼이 다 끝나고 setNextTutorial 를 통해 다시 설정된다면, 다시 리셋을 해줘서
		//setEndTutorial이 다시 실행될수있도록..
		end = false;
	}

	//효과 테스트를 고려해서 SD버젼의 튜토리얼 번호 셋팅방식으로 변경 .
	public void setEndTutorial(int tutorial_idx){
		// Only the first call after setNextTutorial records an index. Later calls are ignored
		// until it resets end.
		if(!end){
			end = true;
			this.tutorial_idx = tutorial_idx;
			if(!is_quest && !is_guide){
				long user_seq = MainDataManager.instance.getUser ().USER_SEQ;

				//마지막 튜토리얼로 넘어갈때 - 정상적으로 table에 셋팅되고 클리어가 되었을때 처리해준다.
				GameCore.PlayerPrefsUtil.SetInt ("TUTORIAL_" + user_seq, tutorial_idx, false);				
				
				// The server result is ignored.
				MainDataManager.instance.saveTutorial(0, tutorial_idx, "DOING", delegate(LitJson2.JsonData result){});
			}
		}
	}
	public void ForceNextTutorial(){
		GoNext ();
	}

	/// <summary>
	/// A tap first finishes any typing effect. It only advances when nothing on the current step is
	/// still typing.
	/// </summary>
	public void NextTutorial(){
		TutorialDialogController di_cont = nowTutorial.gameObject.GetComponent<TutorialDialogController> ();

		if (di_cont != null && di_cont.isTyping()) {
			di_cont.endTyping ();
		} else {
			TutorialTypeWordController[] ttc = nowTutorial.gameObject.GetComponentsInChildren<TutorialTypeWordController>();

			bool is_typing = false;

			foreach(TutorialTypeWordController tw_cont in ttc){
				if(tw_cont.isTyping()){
					is_typing = true;
					tw_cont.endTyping();
				}
			}

			// Returning here keeps one tap from both completing the text and advancing.
			if(is_typing)
				return;

			GoNext ();
		}	
	}

	public void GoNext() {
		long user_seq = MainDataManager.instance.getUser ().USER_SEQ;

		// This saves the index recorded by setEndTutorial, but only positive values.
		if(end && tutorial_idx > 0 && !is_quest && !is_guide) 
			GameCore.PlayerPrefsUtil.SetInt ("TUTORIAL_" + user_seq, tutorial_idx, false);

		// -99 marks the whole tutorial as finished. It ends everything instead of moving to
		// nextTutorial.
		if(tutorial_idx == -99){
			if(!is_quest && !is_guide)
				GameCore.PlayerPrefsUtil.SetInt ("TUTORIAL_" + user_seq, tutorial_idx, false);
			
			setEndTutorial ();
			return;
		}

		// 다음 튜토리얼이 시나리오처리가 된다면 이전 시나리오에 있었던 NPC에 대한 처리 수행
		if(nowTutorial.GetComponent<TutorialDialogController>() != null) {
			if(nextTutorial != null) {
				if(nextTutorial.GetComponent<TutorialDialogController>() == null) {
					GameObject npcLayer = GameObject.Find("TutorialManager/00_CommonLayer/NPCLayer");
					if(npcLayer != null) {
						TutorialNPCManager npcManager = npcLayer.GetComponent<TutorialNPCManager>();
						if(npcManager != null)
							npcManager.hideAllContents();
					}
				}
			}
		}

		// Clearing this keeps later steps from re-saving it. end stays true until setNextTutorial
		// is called again.
		tutorial_idx = 0;

		nowTutorial.SetActive (false);
		// nextTutorial must have been set through setNextTutorial beforehand.
		nowTutorial = nextTutorial;
		StartTutorial ();
	}

	public void setEndTutorial(){
		// Normal mode reports "DONE" with -99. Quest mode clears the QuestGuide flag instead.
		// Guide-only mode just unlocks and destroys.
		if (!is_quest) {
			if (!is_guide) {
				MainDataManager.instance.saveTutorial (0, -99, "DONE", delegate(LitJson2.JsonData result) {
				});
				MainDataManager.instance.saveCheckpointsTutorial (true);
				GameObject.Find ("00_Common").GetComponent<LogCheckController>().checkAttend ();
			}
		} else {
			GameCore.PlayerPrefsUtil.SetString ("QuestGuide", "N", false, false);
			//현재 진행한 퀘스트가 있을경우 튜토리얼 클리어 시에 해당 퀘스트가 있는 스테이지로 이동하는 것에 대한 요청사항 대응
			checkQuestStage ();
		}
		NGUILockButton.setLock (false);
		removeObj ();
		// With Unity's default options, SendMessage needs a DestoryThis receiver on this object.
		gameObject.SendMessage ("DestoryThis");

	}


	//튜토리얼을 종료할때 퀘스트 스테이지와 연동하기 위한 함수
	private void checkQuestStage(){
		//로컬 소유관련 문제가 있을 수 있어 메모리에 있는 Runningquest 정보를 받아와서 처리한다.
		A.UserQuest userInfo = MainDataManager.instance.localUserInfo;
		if(userInfo == null)
			return;
		A.QuestInfo qInfo = MainDataManager.instance.getQuestByIdx (userInfo.QUEST_IDX);
		if (qInfo == null)
			return;
		if(qInfo.CLEAR_TYPE == "STAGE"){
			// Stage travel is only offered outside battle.
			if (BattleScript.instance == null) {
				//퀘스트의 clear타입이 스테이지일 경우에는 퀘스트 지역으로 이동한다.
				A.StageInfo sInfo = MainDataManager.instance.getStageByIdx( qInfo.CLEAR_VALUE );
				A.ThemeInfo sInfoType = sInfo.GetTheme ();
				string uiLayerPath = string.Empty;
				//theme_type이 일반stage, 정예stage일 경우와 이외의 군단장와 던전일경우 바라보는 ui가 달라서 조건을 걸어 각각 최상단 부모경로를 구한다.
				if (sInfoType.THEME_TYPE == "STAGE" || sInfoType.THEME_TYPE == "ELITE") {
					uiLayerPath = "World/Scene/UI Root (2D)/Camera/02_01_Adventure";
				} else if (sInfoType.THEME_TYPE == "BOSS_DUNGEON") {
					uiLayerPath = "World/Scene/UI Root (2D)/Camera/02_10_Boss";
				}
				GameObject ui_layer = A.RR.B(uiLayerPath);
				if(ui_layer != null){
					//parent 하위의 child는 최초에 inactiveInHierarchy상태 이기 때문에 parent기준에서 activeInHierarchy을 판별한다.
					if(!ui_layer.activeInHierarchy){
						//스테이지(일반,정예)나 던전(군단장, 원정)화면이 활성화 되어있지 않을 경우에는 메인으로 이동한다.
						GameObject.Find ("00_Common").GetComponent<MainViewController>().confirm(A.MR.B("퀘스트 지역으로 이동하시겠습니까?"),
						delegate (){
							MenuController m_cont =GameObject.Find ("00_Common").GetComponent<MenuController>();
							if(m_cont != null){
								m_cont.setStage(qInfo.CLEAR_VALUE);
							}
						});
					}
				}
			}
		}
	}

	public void doDestroy(){
		NGUILockButton.setLock (false);
		removeObj ();
		gameObject.SendMessage ("DestoryThis");
	}

}
