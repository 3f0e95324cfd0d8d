/*
 * Branches the tutorial on a hero's job. 0.2 seconds after the first Update it looks up the unit
 * for hero_idx. It announces hasJobNextTutoLayer when that unit's JOB_IDX equals job_idx and
 * noJobNextTutoLayer otherwise, then sends NextTutorial. Because flag starts true and is cleared
 * at once, the check is scheduled only once.
 */
using A;
using UnityEngine;
using Util;

public class TutorialCheckJob : MonoBehaviour
{
    public int hero_idx;

    public int job_idx;

    public GameObject noJobNextTutoLayer;

    public GameObject hasJobNextTutoLayer;

    private bool flag = true;

    private void Start()
    {
    }

    private void Update()
    {
        if (this.flag)
        {
            this.flag = false;
            GameExtensions.InvokeDelayed(this, delegate
			{
				this.checkJob();
			}, 0.2f);
        }
    }

    private void checkJob()
    {
        UnitInfo unitInfo = MainDataManager.GetBattleManager().gla(this.hero_idx);
        if (unitInfo.JOB_IDX == this.job_idx)
        {
            GameObject.Find("TutorialManager").SendMessage("setNextTutorial", this.hasJobNextTutoLayer);
        }
        else
        {
            GameObject.Find("TutorialManager").SendMessage("setNextTutorial", this.noJobNextTutoLayer);
        }
        GameObject.Find("TutorialManager").SendMessage("NextTutorial");
    }
}
