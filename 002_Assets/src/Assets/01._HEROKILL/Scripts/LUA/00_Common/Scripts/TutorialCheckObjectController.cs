/*
 * Branches the tutorial on whether an object exists. On the first Update after each enable it
 * looks up checkObjPath, announces existNextTutorial or notExistNextTutorial, then sends
 * NextTutorial.
 */
using A;
using UnityEngine;

public class TutorialCheckObjectController : MonoBehaviour
{
    public GameObject existNextTutorial;

    public GameObject notExistNextTutorial;

    public bool checkOnOff;

    public string checkObjPath = string.Empty;

    private bool flag;

    private void Start()
    {
    }

    /// <summary>
    /// Clearing the flag here repeats the check every time the object is enabled again.
    /// </summary>
    private void OnEnable()
    {
        this.flag = false;
    }

    private void Update()
    {
        if (!this.flag)
        {
            this.flag = true;
            this.checkObject();
        }
    }

    private void checkObject()
    {
        GameObject gameObject = RR.B(this.checkObjPath);
        // An empty path always counts as not existing. With checkOnOff set, a found but inactive
        // object also counts as not existing. Without it, any found object counts as existing.
        if (this.checkObjPath != string.Empty)
        {
            if (gameObject == null)
            {
                GameObject.Find("TutorialManager").SendMessage("setNextTutorial", this.notExistNextTutorial);
            }
            else if (!this.checkOnOff)
            {
                GameObject.Find("TutorialManager").SendMessage("setNextTutorial", this.existNextTutorial);
            }
            else if (gameObject.activeSelf)
            {
                GameObject.Find("TutorialManager").SendMessage("setNextTutorial", this.existNextTutorial);
            }
            else
            {
                GameObject.Find("TutorialManager").SendMessage("setNextTutorial", this.notExistNextTutorial);
            }
        }
        else
        {
            GameObject.Find("TutorialManager").SendMessage("setNextTutorial", this.notExistNextTutorial);
        }
        GameObject.Find("TutorialManager").SendMessage("NextTutorial");
    }
}
