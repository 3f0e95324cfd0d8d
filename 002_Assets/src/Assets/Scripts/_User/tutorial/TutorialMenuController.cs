/*
 * On the first Update, picks the next tutorial step by whether the lobby layer is active, passes
 * it to TutorialManager, then asks it to advance.
 */
using UnityEngine;
using A;

public class TutorialMenuController : MonoBehaviour {
    public GameObject fromLobbyNextTutorial;
    public GameObject notLobbyNextTutorial;

    private bool flag;

	void Update () {
		if(!flag){
            flag = true;
            checkCurrentMenu();
        }
	}

    private void checkCurrentMenu(){
        string ui_path = "World/Scene/UI Root (2D)/Camera/01_Lobby";
		// The new lobby lives under a different hierarchy path, so the path is rewritten first.
		if(MainDataManager.lobby_type == MainDataManager.TW.New){
			ui_path = LayerPathUtil.getNewPath(ui_path);
		}
        GameObject ui_layer = RR.B(ui_path);

        if(ui_layer != null && ui_layer.activeSelf) {
            GameObject.Find("TutorialManager").SendMessage("setNextTutorial", fromLobbyNextTutorial);
        } else {
            GameObject.Find("TutorialManager").SendMessage("setNextTutorial", notLobbyNextTutorial);
        }

        // Sent after setNextTutorial because advancing activates the cached next step.
        GameObject.Find("TutorialManager").SendMessage("NextTutorial");
    }
}
