/*
 * Branches the tutorial on the player's resources, with gold as the only check type. On the first
 * Update it compares the user info's GOLD with checkValue. It announces existNextTutorial when the
 * player has at least that much gold and notExistNextTutorial otherwise, then sends NextTutorial.
 */
using A;
using UnityEngine;

public class TutorialCheckResourceController : MonoBehaviour
{
    public enum CheckType
    {
        GOLD
    }

    public TutorialCheckResourceController.CheckType check;

    public int checkValue;

    public GameObject existNextTutorial;

    public GameObject notExistNextTutorial;

    private bool flag;

    private void Update()
    {
        if (!this.flag)
        {
            this.flag = true;
            this.doCheck();
        }
    }

    private void doCheck()
    {
        UserInfo resources = MainDataManager.GetEquipCharManager().gmp();
        bool flag = false;
        if (this.check == TutorialCheckResourceController.CheckType.GOLD)
        {
            // The test is inclusive: with checkValue 1000, exactly 1000 gold passes.
            flag = (resources.GOLD >= this.checkValue);
        }
        if (flag)
        {
            GameObject.Find("TutorialManager").SendMessage("setNextTutorial", this.existNextTutorial);
        }
        else
        {
            GameObject.Find("TutorialManager").SendMessage("setNextTutorial", this.notExistNextTutorial);
        }
        GameObject.Find("TutorialManager").SendMessage("NextTutorial");
    }
}
