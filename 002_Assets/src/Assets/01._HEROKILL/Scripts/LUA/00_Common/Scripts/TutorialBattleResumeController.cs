/*
 * Resumes the battle for a tutorial step. Once BattleScript.instance exists it waits resumeDelay
 * seconds, calls RB on it and sends NextTutorial, and the start flag keeps this to a single run.
 */
using A;
using UnityEngine;
using Util;

public class TutorialBattleResumeController : MonoBehaviour
{
    public GameObject nextTutoLayer;

    public float resumeDelay;

    private bool start;

    private void Start()
    {
        GameObject.Find("TutorialManager").SendMessage("setNextTutorial", this.nextTutoLayer);
    }

    private void Update()
    {
        if (!this.start && BattleScript.instance != null)
        {
            this.start = true;
            this.StartBattleResume();
        }
    }

    private void StartBattleResume()
    {
        GameExtensions.InvokeDelayed(this, delegate
		{
			BattleScript.instance.RB();
			GameObject.Find("TutorialManager").SendMessage("NextTutorial");
		}, this.resumeDelay);
    }
}
