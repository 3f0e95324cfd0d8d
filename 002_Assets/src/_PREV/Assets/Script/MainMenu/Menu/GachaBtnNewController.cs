/*
 * On each enable, lights the badge if any summon product from gmr has tries left and a
 * RESET_FREE_AT time already past in local time, leaving out products whose TARGET_KEY is
 * "STORE_POINT". Otherwise the badge is hidden.
 */
using UnityEngine;
using A;
using System.Collections.Generic;
using Util;

public class GachaBtnNewController : MonoBehaviour
{
    //New 아이콘 레이어
    public GameObject NewIconLayer;

	void Start () 
    {
	}

    void OnEnable()
    {
        checkNew();
    }

    private void checkNew()
    {
        if (NewIconLayer == null)
            return;

        List<SummonProductInfo> gachas = MainDataManager.GetEquipCharManager().gmr();

        foreach (SummonProductInfo gp in gachas)
        {
            if (gp.TARGET_KEY == "STORE_POINT")
                continue;

            int cnt;
            // A product with no TryLimit counts as zero tries left. With CNT 5 and USER_TRY_CNT 3,
            // two tries are left.
            if (gp.TryLimit == null)
                cnt = 0;
            else
                cnt = gp.TryLimit.CNT - gp.USER_TRY_CNT;

            if (cnt > 0)
            {
                if (GameExtensions.ToDateTime(gp.RESET_FREE_AT).ToLocalTime() < System.DateTime.Now)
                {
                    NewIconLayer.SetActive(true);
                    return;
                }
            }
        }
        
        NewIconLayer.SetActive(false);
    }
}
