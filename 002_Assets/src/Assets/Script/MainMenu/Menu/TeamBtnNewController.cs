/*
 * Lights the badge when any unit from gkp has DOABLE set and a HERO_TYPE other than "GROW", and
 * hides it otherwise. The check runs on every enable and, after Start, whenever the battle manager
 * invokes the IZ callback that B registered for HZ.C on this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamBtnNewController : MonoBehaviour
{
    //New 아이콘 레이어
    public GameObject NewIconLayer;

	// Use this for initialization
	void Start () 
    {
        MainDataManager.GetBattleManager().B(A.TBB.HZ.C, gameObject, new A.TBB.IZ(checkNew));
	}

    void OnEnable()
    {
        checkNew();
    }

    void OnDisable()
    {
        NewIconLayer.SetActive(false);
    }

    private void checkNew()
    {
        List<UnitInfo> units = MainDataManager.GetBattleManager().gkp();

        foreach (UnitInfo unit in units)
        {
            if (unit.DOABLE)
            {
                switch (unit.HERO_TYPE)
                {
                    case "GROW":
                        continue;
                    default:
                        NewIconLayer.SetActive(true);
                        return;
                }
            }
        }
        NewIconLayer.SetActive(false);
    }
}
