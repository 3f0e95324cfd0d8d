/*
 * Sends a tutorial mail once and, on success, returns to the lobby before advancing. Update calls
 * sendMail on its first frame. Only mail_type "TUTORIAL_TEAMMATE" makes a request; any other type
 * advances at once. The request's callback sets go_lobby, and Update then waits frame by frame for
 * the 00_Common layer before switching to the lobby.
 */
using UnityEngine;

using GameCore;

public class TutorialMailController : MonoBehaviour {

    public GameObject nextTutoLayer;

    public bool end_totrial;
    public int tutorial_idx;

    public string mail_type = string.Empty;

    private bool is_send;

    private bool go_lobby;

	void Start () {
        GameObject.Find("TutorialManager").SendMessage("setNextTutorial", nextTutoLayer);
        if (end_totrial) {
            GameObject.Find("TutorialManager").SendMessage("setEndTutorial", tutorial_idx);
        }
	}
	
	void Update () {
        if (!is_send) {
            is_send = true;

            sendMail();
        }

        if (is_send && go_lobby) {
            if (GameObject.Find("World/Scene/UI Root (2D)/Camera/00_Common") != null) {
                // Clearing go_lobby first makes the lobby switch and NextTutorial happen only
                // once.
                go_lobby = false;

                GameObject.Find("World/Scene/UI Root (2D)/Camera/00_Common").SendMessage("setLobbyLayer");

                MainDataManager.GetEquipCharManager().set_current_group(string.Empty);

                GameObject.Find("TutorialManager").SendMessage("NextTutorial");
            }
        }
	}

    private void sendMail() {
        System.Action action = null;

        switch (mail_type) {
            case "TUTORIAL_TEAMMATE":
                action = sendTeamMate;
                break;
        }

        if (action != null) {
            action();
        } else {
            GameObject.Find("TutorialManager").SendMessage("NextTutorial");
        }
    }

    private void sendTeamMate() {
        MainDataManager.GetToolManager().D(new System.Action<A.VLB>(complete));
    }

    private void complete(A.VLB r) {
        if (r.RESULT) {
            go_lobby = true;
        } else {
            // On failure go_lobby stays false, so only the toast is shown and the step does not
            // advance.
            MainViewController.ToastAlert(Localizer.Translate("튜토리얼 진행 중 오류 발생"));
        }
    }

}
