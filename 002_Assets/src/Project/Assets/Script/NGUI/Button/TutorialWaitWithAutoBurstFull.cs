/*
 * Keeps calling fullBurst during a tutorial battle and advances the tutorial once a result window
 * appears. Update waits for BattleScript.instance and then schedules StartBattle after burstDelay.
 * StartBattle subscribes burstCheck to the team's burst changes and calls fullBurst 0.2 seconds
 * later. Every frame, Update also adds missing NGUILockButtons and, until next is set, looks for
 * wait_btn_path.
 */
using UnityEngine;
using A;

public partial class TutorialWaitWithAutoBurstFull : MonoBehaviour
{
    public GameObject nextTutoLayer = null;
    public string wait_btn_path = "New_Result_Victory(Clone)";
    public string[] Add_btn_path;
    public float burstDelay = 0;

    private bool start = false;
    private bool next = false;
    private BattleScript battleScript;

	// Use this for initialization
    void Start()
    {
        GameObject.Find("TutorialManager").SendMessage("setNextTutorial", nextTutoLayer);
    }

    void Update()
    {
        if (!start)
        {
            if (BattleScript.instance != null)
            {
                start = true;
				Util.GameExtensions.InvokeDelayed(this, StartBattle, burstDelay);
            }
        }

        foreach (string btn_path in Add_btn_path)
        {
            GameObject btn = RR.B(btn_path);
            if (btn != null)
            {
                if (btn.GetComponent<NGUILockButton>() == null)
                {
                    NGUILockButton lb = btn.AddComponent<NGUILockButton>();
                }
            }
        }

        if (!next)
        {
            if (GameObject.Find(wait_btn_path) != null)
            {
                next = true;
                GameObject.Find("TutorialManager").SendMessage("NextTutorial");
            }
        }
    }

    void StartBattle()
    {
        battleScript = BattleScript.instance;
        if (battleScript == null)
        {

            return;
        }
		team = battleScript.ftc();
		team.OnBurstChanged += burstCheck;
		// This delay runs on MainDataManager.instance, not on this component.
		Util.GameExtensions.InvokeDelayed(MainDataManager.instance, fullBurst, 0.2f);
    }

    void fullBurst()
    {
        GameLog.Write ( "FULL" );
        BattleScript.instance.ftc().gak();
    }

    void burstCheck(int amount)
    {
        // When amount reaches team.ajg.ahy.B, the handler unsubscribes and clears start after
        // burstDelay. Update then schedules StartBattle again, so the cycle repeats for as long as
        // BattleScript.instance exists.
        bool over = amount >= team.ajg.ahy.B;

        if (over)
        {
			team.OnBurstChanged -= burstCheck;
			Util.GameExtensions.InvokeDelayed(this, () => { this.start = false; }, burstDelay);
        }
    }
}
