/*
 * Branches the tutorial on lobby type. On the first Update it announces classicLobbyNextTutorial
 * when the lobby is CLASSIC and newLobbyNextTutorial for any other type, then sends NextTutorial.
 */
using UnityEngine;

public class TutorialCheckLobbyTypeController : MonoBehaviour
{
    public GameObject classicLobbyNextTutorial;

    public GameObject newLobbyNextTutorial;

    private bool flag;

    private void Start()
    {
    }

    private void Update()
    {
        if (!this.flag)
        {
            this.flag = true;
            this.checkLobby();
        }
    }

    private void checkLobby()
    {
        if (MainDataManager.lobby_type == MainDataManager.TW.CLASSIC)
        {
            GameObject.Find("TutorialManager").SendMessage("setNextTutorial", this.classicLobbyNextTutorial);
        }
        else
        {
            GameObject.Find("TutorialManager").SendMessage("setNextTutorial", this.newLobbyNextTutorial);
        }
        GameObject.Find("TutorialManager").SendMessage("NextTutorial");
    }
}
