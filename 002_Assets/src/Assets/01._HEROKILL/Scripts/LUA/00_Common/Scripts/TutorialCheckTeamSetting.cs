/*
 * Branches the tutorial on team membership. 0.2 seconds after the first Update it scans the battle
 * manager's team list for a unit whose HERO_IDX equals hero_idx. It announces inTeamNextTutoLayer
 * if one is found and noTeamNextTutoLayer otherwise, then sends NextTutorial.
 */
using A;
using System.Collections.Generic;
using UnityEngine;
using Util;

public class TutorialCheckTeamSetting : MonoBehaviour
{
    public int hero_idx;

    public GameObject noTeamNextTutoLayer;

    public GameObject inTeamNextTutoLayer;

    private bool is_in;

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
				this.checkTeamSetting();
			}, 0.2f);
        }
    }

    private void checkTeamSetting()
    {
        List<UnitInfo> teamData = MainDataManager.GetBattleManager().gmd();
        bool flag = false;
        // Stops at the first match. An empty team always takes the no-team branch.
        foreach (UnitInfo unit in teamData)
        {
            if (unit.HERO_IDX == this.hero_idx)
            {
                flag = true;
                break;
            }
        }
        if (flag)
        {
            GameObject.Find("TutorialManager").SendMessage("setNextTutorial", this.inTeamNextTutoLayer);
        }
        else
        {
            GameObject.Find("TutorialManager").SendMessage("setNextTutorial", this.noTeamNextTutoLayer);
        }
        GameObject.Find("TutorialManager").SendMessage("NextTutorial");
    }
}
