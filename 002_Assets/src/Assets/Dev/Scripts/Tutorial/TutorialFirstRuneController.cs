using UnityEngine;

using KBN;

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
                this.schedule_once(StartBattle, 0.4f);
            }
        }

        if (targetObj == null) {
            targetObj = CommonResourceHolder.find(btn_path);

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
            GameObject _targetObj = CommonResourceHolder.find(_btn_path);

            if (_targetObj != null) {
                if (_targetObj.GetComponent<NGUILockButton>() == null) {
                    NGUILockButton _lock = _targetObj.AddComponent<NGUILockButton>();
                }
            }
        }
    }

    private void StartBattle() {
        battleScript = BattleScript.instance;

        team = battleScript.get_team();
        team.BURST_C += burstCheck;

        MainDataManager.instance.schedule_once(fullBurst, 0.2f);
    }

    private void fullBurst() {
        BattleScript.instance.get_team().burst_add();
    }

    private void burstCheck(int amount) {
        if (amount >= team.burst_point.INIT) {
            this.schedule_once(() => {
                setBurstClick();
            }, 1.0f);

            team.BURST_C -= burstCheck;
        }
    }

    private void setBurstClick() {
        GameObject burstButton = CommonResourceHolder.find("UI Root (2D)/Camera/Bottom_PlayMode/BottomRight/RuneButton");
        NGUILockButton _lock = burstButton.AddComponent<NGUILockButton>();

        UIButtonMessage _nextCall = burstButton.AddComponent<UIButtonMessage>();
        _nextCall.target = base.gameObject;
        _nextCall.functionName = "doRune";
    }

    private void doRune() {
        GameObject.Find("TutorialManager").SendMessage("NextTutorial");
    }
}
