/*
 * Describes one market's product slots, sold flags and refresh cost, and derives its try limit and
 * reset time from lookups on the shared managers. ResetTime depends on TryLimit: it reads that
 * limit's RESET_TYPE and passes it to a second lookup, so every ResetTime read runs both lookups
 * again and nothing is cached.
 */
using System.Collections.Generic;

namespace A
{
    public sealed class MarketInfo : BLB
    {
        public string MARKET_TYPE = string.Empty;

        public static string BADGE_MARKET = "BADGE";

        public static string BLACK_MARKET = "MARKET";

        public static string POINT_MARKET = "POINT";

        public static int MAX_ITEM_COUNT = 12;

        public List<int> PRODUCT_IDX_ARR;

        public List<string> PRODUCT_SOLD_YN_ARR;

        public string REFRESH_COST_TYPE = string.Empty;

        public int REFRESH_COST;

        public bool IS_NEW;

        public TryLimitInfo TryLimit
        {
            get
            {
                string text;
                // BADGE maps to BADGEMARKET and POINT maps to POINTMARKET. Any other type,
                // including "MARKET" or an empty string, falls back to "MARKET". These literals
                // are the same strings as the static fields but are not read from them.
                if (this.MARKET_TYPE == "BADGE")
                {
                    text = "BADGEMARKET";
                }
                else if (this.MARKET_TYPE == "POINT")
                {
                    text = "POINTMARKET";
                }
                else
                {
                    text = "MARKET";
                }
                string key = text;
                // The key goes in with a fixed second argument of 0.
                TryLimitInfo result = MainDataManager.GetStageManager().gig(key, 0);
                return result;
            }
        }

        public ResetTimeInfo ResetTime
        {
            get
            {
                // If the TryLimit lookup returns null, reading RESET_TYPE throws a
                // NullReferenceException.
                ResetTimeInfo result = MainDataManager.GetEquipCharManager().gnb(this.TryLimit.RESET_TYPE);
                return result;
            }
        }
    }
}
