/*
 * Lights the mission badge when any entry from gnp("ACHIEVEMENT") has STATUS "REWARD_DONE". Only
 * if none does, it checks gnp("DAILY_MISSION") the same way. The check runs on each enable and
 * whenever the equip manager fires the YBB callback registered in Start for WBB.M.
 */
using UnityEngine;
using A;

public class MissionBtnNewController : MonoBehaviour {

    //New 아이콘 레이어
    public GameObject NewIconLayer;

	void OnEnable () {
        checkNew();
	}

    void Start()
    {
        MainDataManager.GetEquipCharManager().B(A.MEB.WBB.M, gameObject, new A.MEB.YBB(checkNew));
    }

    public void checkNew()
    {
        bool isNew = false;
        foreach (UserAchievement t in MainDataManager.GetEquipCharManager().gnp("ACHIEVEMENT"))
        {
            if (t.STATUS == "REWARD_DONE")
            {
                isNew = true;
            }
        }

        if (!isNew)
        {
            foreach (UserAchievement t in MainDataManager.GetEquipCharManager().gnp("DAILY_MISSION"))
            {
                if (t.STATUS == "REWARD_DONE")
                {
                    isNew = true;
                }
            }
        }

        NewIconLayer.SetActive(isNew);
    }

    private void cbCount(EMB cnt)
    {
        NewIconLayer.SetActive(cnt.COUNT > 0);
    }
}
