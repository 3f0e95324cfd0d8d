/*
 * Waits a fixed time for a tutorial step: Start announces nextTutoLayer and sends NextTutorial to
 * the TutorialManager after delay seconds.
 */
using A;
using UnityEngine;
using Util;

public class TutorialDelayController : MonoBehaviour
{
    public float delay;

    public GameObject nextTutoLayer;

    private void Start()
    {
        GameObject.Find("TutorialManager").SendMessage("setNextTutorial", this.nextTutoLayer);
        this.StartDelay();
    }

    private void StartDelay()
    {
        GameExtensions.InvokeDelayed(this, delegate
		{
			GameObject.Find("TutorialManager").SendMessage("NextTutorial");
		}, this.delay);
    }
}
