/*
 * Ends a tutorial or branches to another one. The first Update calls ExitTutorial when auto_finish
 * is set; otherwise ExitTutorial or ExitTutorial2 has to be called from outside. Both run doExtra,
 * which forwards a result-screen message named by extra and hides the NPC layer, and both then
 * send ForceNextTutorial.
 */
using UnityEngine;

using GameCore;

public class TutorialExitController : MonoBehaviour {
	
    public string extra = string.Empty;

    public bool auto_finish;

    public GameObject nextTutorial;

    private bool finished;

    void Start() {

    }

    void Update() {
        if (!finished) {
            finished = true;

            if (auto_finish) {
                ExitTutorial();
            }
        }
    }

    public void ExitTutorial() {
        doExtra();

        // ExitTutorial2 skips this key and the setEndTutorial call unless nextTutorial is null and
        // it falls back to this method.
        PlayerPrefsUtil.SetString("QuestGuide", "N", false, false);

        GameObject.Find("TutorialManager").SendMessage("setEndTutorial", -99);
        GameObject.Find("TutorialManager").SendMessage("ForceNextTutorial");
    }

    public void ExitTutorial2() {
        if (nextTutorial == null) {
            ExitTutorial();

            return;
        }

        doExtra();

        GameObject.Find("TutorialManager").SendMessage("setNextTutorial", nextTutorial);
        
        GameObject.Find("TutorialManager").SendMessage("ForceNextTutorial");
    }

    private void doExtra() {
        switch (extra) {
            case "BattleVictory":
                // If the result screen clone is not in the scene, Find returns null and this line
                // throws, so the exit messages are never sent.
                GameObject.Find("New_Result_Victory(Clone)").SendMessage("battleEnd2");
                break;

            case "BossVictory":
                GameObject.Find("Result_Dungeon_Boss_Victory_New(Clone)").SendMessage("getBossResult");
                break;
        }

        GameObject _npcMgrObj = GameObject.Find("TutorialManager/00_CommonLayer/NPCLayer");

        if (_npcMgrObj == null) {
            return;
        }

        TutorialNPCManager npcmgr = _npcMgrObj.GetComponent<TutorialNPCManager>();
        
        if (npcmgr == null) {
            return;
        }

        npcmgr.hideAllContents();
    }
}
