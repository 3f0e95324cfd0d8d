/*
 * Uses the same battle setup as the burst step, but here the rune button is what advances the
 * tutorial. StartBattle subscribes to the team's OnBurstChanged, and 0.2 s later fullBurst calls
 * gak on the object returned by ftc. When the amount reaches team.ajg.ahy.B, burstCheck
 * unsubscribes. One second later setBurstClick locks the rune button and routes its click to
 * doRune, which sends NextTutorial. Meanwhile Update keeps locking btn_path and Add_btn_path
 * targets as they appear.
 */
using UnityEngine;

using Util;

public partial class TutorialFirstRuneController : MonoBehaviour {
    
    public GameObject nextTutoLayer;

    public string btn_path = string.Empty;
    public string[] Add_btn_path;

    private GameObject targetObj;

    private bool start;
    private BattleScript battleScript;

    void Start() {
        GameObject.Find("TutorialManager").SendMessage("setNextTutorial", nextTutoLayer);
    }

    void Update() {
        if (!start) {
            if (BattleScript.instance != null) {
                start = true;
                // start is set before the delayed call, so StartBattle is scheduled only once.
                this.InvokeDelayed(StartBattle, 0.4f);
            }
        }

        if (targetObj == null) {
            targetObj = A.RR.B(btn_path);

            if (targetObj != null) {
                if (targetObj.GetComponent<NGUILockButton>() == null) {
                    NGUILockButton _lock = targetObj.AddComponent<NGUILockButton>();

                    UIButtonMessage _nextCall = targetObj.AddComponent<UIButtonMessage>();
                    _nextCall.target = GameObject.Find("TutorialManager");
                    _nextCall.functionName = "NextTutorial";

                    GameObject.Find("TutorialManager").GetComponent<TutorialManager>().addDestroy(_lock);
                    GameObject.Find("TutorialManager").GetComponent<TutorialManager>().addDestroy(_nextCall);
                }
            }
        }

        foreach (string _btn_path in Add_btn_path) {
            GameObject _targetObj = A.RR.B(_btn_path);

            if (_targetObj != null) {
                if (_targetObj.GetComponent<NGUILockButton>() == null) {
                    NGUILockButton _lock = _targetObj.AddComponent<NGUILockButton>();
                }
            }
        }
    }

    private void StartBattle() {
        battleScript = BattleScript.instance;

        team = battleScript.ftc();
        team.OnBurstChanged += burstCheck;

        MainDataManager.instance.InvokeDelayed(fullBurst, 0.2f);
    }

    private void fullBurst() {
        BattleScript.instance.ftc().gak();
    }

    private void burstCheck(int amount) {
        if (amount >= team.ajg.ahy.B) {
            // The handler removes itself right after queuing, so only the first amount that meets
            // the threshold schedules setBurstClick.
            this.InvokeDelayed(() => {
                setBurstClick();
            }, 1.0f);

            team.OnBurstChanged -= burstCheck;
        }
    }

    private void setBurstClick() {
        GameObject burstButton = A.RR.B("UI Root (2D)/Camera/Bottom_PlayMode/BottomRight/RuneButton");
        // If A.RR.B returns null here, AddComponent throws and the step never advances.
        NGUILockButton _lock = burstButton.AddComponent<NGUILockButton>();

        UIButtonMessage _nextCall = burstButton.AddComponent<UIButtonMessage>();
        // doRune is private, but UIButtonMessage reaches it by name through Unity messaging on
        // this object.
        _nextCall.target = base.gameObject;
        _nextCall.functionName = "doRune";
    }

    private void doRune() {
        GameObject.Find("TutorialManager").SendMessage("NextTutorial");
    }
}
