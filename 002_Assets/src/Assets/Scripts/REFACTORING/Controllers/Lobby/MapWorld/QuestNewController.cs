/*
 * Shows the local user's quest status on two icons. The object is shown only when the current
 * QUEST_IDX resolves to quest data. Once the tutorial counts as finished, it either opens the
 * quest popup or spawns the quest's tutorial prefab. This runs on each QUEST_RESULT_COMPLETE
 * event; OnEnable returns early while is_start is true.
 */
using UnityEngine;
using Datas;
using System;

public class QuestNewController : MonoBehaviour {

    public GameObject NewIconLayer;
    public GameObject DoingIconLayer;
    public UISprite QuestFaceSprite;

    private bool is_start = true;

    void Start () {
        MainDataManager.instance.AddEvent(MainData.QUEST_RESULT_COMPLETE, gameObject, setQuestNew);
    }

    void OnEnable() {
        if(is_start)
            return;
        
        setQuestNew();
    }

    void setQuestNew() {
        A.UserQuest uq = MainDataManager.instance.localUserInfo;
        // Exactly one icon is active: Doing when the status is "DOING", New for any other status.
        NewIconLayer.SetActive(uq.QUEST_STATUS != "DOING");
        DoingIconLayer.SetActive(uq.QUEST_STATUS == "DOING");

        A.QuestInfo quest = MainDataManager.instance.getQuestByIdx(uq.QUEST_IDX);

        if(quest != null) {
            gameObject.SetActive(true);
        } else {
            gameObject.SetActive(false);
        }

        // PlayerPrefs.GetInt returns 0 for a missing key, so only a stored -99 skips the request.
        // Otherwise sendGetTutorial must return MAIN_TUTO_IDX 0 with SUB_TUTO_IDX -99; a null
        // reply or any other pair does nothing.
        if(PlayerPrefs.GetInt("TUTORIAL_"+uq.USER_SEQ) == -99) {
            doQuestProceed(uq, quest);
        } else {
            MainDataManager.instance.sendGetTutorial(delegate(A.TutorialInfo t) {
                if(t == null) return;
                if(t.MAIN_TUTO_IDX == 0 && t.SUB_TUTO_IDX == -99) {
                    doQuestProceed(uq, quest);
                }
            });
        }
    }

    /// <summary>
    /// TUTORIAL 체크 구동
    /// </summary>
    /// <param name="uq"></param>
    /// <param name="quest"></param>
    void doQuestProceed(A.UserQuest uq, A.QuestInfo quest) {
        if(uq.QUEST_STATUS != "DOING") {
            showQuestPopup();
        } else {
            if(quest != null) {
                if(quest.TUTORIAL == "Y") {
                    if(quest.CLEAR_TYPE != "STAGE") {
                        // Only for a DOING quest whose TUTORIAL is "Y" and whose CLEAR_TYPE is not
                        // STAGE. The prefab loads from NewTutorial/Quest/<TUTORIAL_PREFAB> and is
                        // renamed TutorialManager, so showQuestPopup can find it by name.
                        GameObject o = (GameObject)Instantiate(Resources.Load("NewTutorial/Quest/"+quest.TUTORIAL_PREFAB, typeof(GameObject)));
                        o.name = "TutorialManager";
                    }
                }
            }
        }
    }


    void showQuestPopup() {
        // Retries every 0.5 s while an object named TutorialManager exists or is_attend is true.
        // Once both clear, it sends showQuestPopup to the 00_Common object.
        if(GameObject.Find("TutorialManager")!=null || MainDataManager.instance.is_attend == true) {
            Util.GameExtensions.InvokeDelayed(this, showQuestPopup, 0.5f);
            return;
        }
        GameObject.Find("00_Common").SendMessage("showQuestPopup");
    }


    void checkTutorial() {
        // Does nothing when the QuestGuide preference is "N", when the quest is missing or its
        // TUTORIAL is "N" in any case, or when the status is not "DOING".
        string tut = GameCore.PlayerPrefsUtil.GetString("QuestGuide", null, false, false);
        if(tut == "N") return;

        A.UserQuest uq = MainDataManager.instance.localUserInfo;
        A.QuestInfo quest = MainDataManager.instance.getQuestByIdx(uq.QUEST_IDX);
        if(quest == null || quest.TUTORIAL.ToUpper() == "N") return;

        if(uq == null || uq.QUEST_STATUS != "DOING") return;

        GameObject o = (GameObject)Instantiate(Resources.Load("NewTutorial/Quest/"+quest.TUTORIAL_PREFAB, typeof(GameObject)));
        o.name = "TutorialManager";
    }
}
