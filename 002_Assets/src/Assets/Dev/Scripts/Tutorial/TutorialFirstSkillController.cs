/*
 * Opens the first skill tutorial dialogs once a battle exists. When BattleScript.instance appears,
 * Update turns on the first entry of DialogueLayer right away. Each frame it also locks every
 * btn_path target it finds and wires that target's click to NextTutorial. next hides the current
 * layer and shows the following one.
 */
using UnityEngine;


public class TutorialFirstSkillController : MonoBehaviour {
    
    public GameObject[] DialogueLayer;
    public GameObject nextTutoLayer;

    public string[] btn_path;

    private int selected_idx;

    private bool start;
    private BattleScript battleScript;

    void Start() {
        GameObject.Find("TutorialManager").SendMessage("setNextTutorial", nextTutoLayer);
    }

    void Update() {
        if (!start) {
            if (BattleScript.instance != null) {
                start = true;
                StartBattle();
            }
        }

        foreach (string _btn_path in btn_path) {
            GameObject targetObj = A.RR.B(_btn_path);

            if (targetObj != null) {
                if (targetObj.GetComponent<NGUILockButton>() == null) {
                    NGUILockButton _lock = targetObj.AddComponent<NGUILockButton>();
                    
                    UIButtonMessage _nextCall = targetObj.AddComponent<UIButtonMessage>();
                    _nextCall.target = GameObject.Find("TutorialManager");
                    _nextCall.functionName = "NextTutorial";

                    // Only the click component is passed to addDestroy; the lock is not.
                    GameObject.Find("TutorialManager").GetComponent<TutorialManager>().addDestroy(_nextCall);
                }
            }
        }
    }

    private void StartBattle() {
        doTutorial();
    }

    private void doTutorial() {
        // DialogueLayer needs at least one element, or this index throws.
        DialogueLayer[0].SetActive(true);
    }

    private void next() {
        // With three layers, successive calls show layer 1, then layer 2, and the third call hides
        // layer 2 and reaches endTuto, which does nothing.
        DialogueLayer[selected_idx].SetActive(false);
        selected_idx++;

        if (selected_idx < DialogueLayer.Length) {
            DialogueLayer[selected_idx].SetActive(true);
        } else {
            endTuto();
        }
    }
    
    private void endTuto() {
    }
}
