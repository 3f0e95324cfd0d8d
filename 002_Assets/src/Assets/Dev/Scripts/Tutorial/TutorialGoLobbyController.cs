/*
 * Moves from the victory result screen to the world map, then advances the tutorial one second
 * later. Start sets the next layer and, optionally, the end index.
 */
using UnityEngine;

using Util;

public class TutorialGoLobbyController : MonoBehaviour {
    
	public GameObject nextTutoLayer;

    public bool end_totrial;
    public int tutorial_idx;

    private bool start;

    void Start() {
        GameObject.Find("TutorialManager").SendMessage("setNextTutorial", nextTutoLayer);
        if (end_totrial) {
            GameObject.Find("TutorialManager").SendMessage("setEndTutorial", tutorial_idx);
        }
    }

    void Update() {
        if (!start) {
            start = true;

            // start is already true at this point, so if the victory screen is missing this line
            // throws and the step is never retried.
            GameObject.Find("New_Result_Victory(Clone)").SendMessage("WorldMap");

            this.InvokeDelayed(() => {
                GameObject.Find("TutorialManager").SendMessage("NextTutorial");
            }, 1.0f);
        }
    }
}
