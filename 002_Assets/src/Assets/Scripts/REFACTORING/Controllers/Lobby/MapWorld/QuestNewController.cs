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
        TblUserQuestData uq = MainDataManager.instance.getUserQuestInfo();
        NewIconLayer.SetActive(uq.QUEST_STATUS != "DOING");
        DoingIconLayer.SetActive(uq.QUEST_STATUS == "DOING");

        TblQuestData quest = MainDataManager.instance.getQuestInfo(uq.QUEST_IDX);

        if(quest != null) {
            gameObject.SetActive(true);
        } else {
            gameObject.SetActive(false);
        }

        if(Utils.getCommonDataIntRemoveErrorFromTable("TUTORIAL_"+uq.USER_SEQ) == -99) {
            doQuestProceed(uq, quest);
        } else {
            MainDataManager.instance.sendGetTutorial(delegate(TblTutorialData t) {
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
    void doQuestProceed(TblUserQuestData uq, TblQuestData quest) {
        if(uq.QUEST_STATUS != "DOING") {
            showQuestPopup();
        } else {
            if(quest != null) {
                if(quest.TUTORIAL == "Y") {
                    if(quest.CLEAR_TYPE != "STAGE") {
                        GameObject o = (GameObject)Instantiate(Resources.Load("NewTutorial/Quest/"+quest.TUTORIAL_PREFAB, typeof(GameObject)));
                        o.name = "TutorialManager";
                    }
                }
            }
        }
    }


    void showQuestPopup() {
        if(GameObject.Find("TutorialManager")!=null || MainDataManager.instance.is_attend == true) {
            Utils.delayRun(this, 0.5f, showQuestPopup);
            return;
        }
        GameObject.Find("00_Common").SendMessage("showQuestPopup");
    }


    void checkTutorial() {
        string tut = Utils.saveGetData("QuestGuide", null, false, false);
        if(tut == "N") return;

        TblUserQuestData uq = MainDataManager.instance.getUserQuestInfo();
        TblQuestData quest = MainDataManager.instance.getQuestInfo(uq.QUEST_IDX);
        if(quest == null || quest.TUTORIAL.ToUpper() == "N") return;

        if(uq == null || uq.QUEST_STATUS != "DOING") return;

        GameObject o = (GameObject)Instantiate(Resources.Load("NewTutorial/Quest/"+quest.TUTORIAL_PREFAB, typeof(GameObject)));
        o.name = "TutorialManager";
    }
}
