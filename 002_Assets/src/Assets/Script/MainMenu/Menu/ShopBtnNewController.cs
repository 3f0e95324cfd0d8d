/*
 * Turns the black market's badge on or off each time the object is enabled. checkMarket returns
 * true only when gie passes for the market's key and the market's IS_NEW flag is set. When gie
 * passes, the flag is clear and the local reset time has passed, it sends a single B reload
 * request with an empty callback, at most once per instance, and still reports false.
 */
using UnityEngine;
using A;
using System.Collections.Generic;

public class ShopBtnNewController : MonoBehaviour
{
    //New 아이콘 레이어
    public GameObject NewIconLayer;
    private bool is_reload;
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
        
        if (checkMarket(MarketInfo.BLACK_MARKET))
            NewIconLayer.SetActive(true);
        else
            NewIconLayer.SetActive(false);
    }

    private bool checkMarket(string market_type)
    {
        // Maps the market type to the key given to gie: BADGE_MARKET gives "L_MARKET",
        // POINT_MARKET gives "POINTMARKET", and any other type, BLACK_MARKET included, gives
        // "MARKET".
        string market_sn = (market_type == MarketInfo.BADGE_MARKET) ? "L_MARKET" : (market_type == MarketInfo.POINT_MARKET) ? "POINTMARKET" : "MARKET";
        bool enter = MainDataManager.GetStageManager().gie(market_sn, 1);
        MarketInfo market = MainDataManager.GetEquipCharManager().gnq(market_type);

        if (enter)
        {
            if (market.IS_NEW)
                return true;
            else
            {
                if (System.DateTime.Now > market.ResetTime.LocalResetTime)
                {
                    if (!is_reload)
                    {
                        is_reload = true;
                        MainDataManager.GetEquipCharManager().B(market_type, (List<MarketProductInfo> list) => { });
                    }
                    else
                        is_reload = true;
                    return false;
                }
            }
        }
        return false;
    }
}
