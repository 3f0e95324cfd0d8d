/*
 * Market product record whose FinalCost applies a VIP percentage discount, and only in the point
 * market. The discount comes from the current user's VIP level and the grade table that the stage
 * manager returns for that level.
 */
using System.Collections.Generic;

namespace A
{
    public sealed class MarketProductInfo : BLB
    {
        public string MARKET_TYPE = string.Empty;

        public int SELL_IDX;

        public string SELL_TYPE = string.Empty;

        public int PRODUCT_IDX;

        public int CNT;

        public string COST_TYPE = string.Empty;

        public int COST;

        public int RANK;

        public bool IS_SOLD;

        public int CATEGORY;

        public int FinalCost
        {
            get
            {
                int num = this.COST;
                // Products outside the point market, users at VIP level 0, a missing table and a
                // benefit of 0 all return COST unchanged.
                if (this.MARKET_TYPE == MarketInfo.POINT_MARKET)
                {
                    UserAccount userInfo = MainDataManager.GetEquipCharManager().gmn();
                    if (userInfo.VIP_LV > 0)
                    {
                        Dictionary<string, GradeValueInfo> dictionary = MainDataManager.GetStageManager().ghn(userInfo.VIP_LV);
                        if (dictionary != null)
                        {
                            // The dictionary indexer throws KeyNotFoundException if the table has
                            // no "POINTMARKET_0" entry.
                            GradeValueInfo vipBenefit = dictionary["POINTMARKET_0"];
                            if (vipBenefit.INT_VALUE > 0)
                            {
                                // Integer math multiplies before it divides, so the result is
                                // truncated. For example, COST 250 with INT_VALUE 15 gives 250 *
                                // 85 / 100 = 212, since 212.5 is truncated.
                                num = this.COST * (100 - vipBenefit.INT_VALUE) / 100;
                            }
                        }
                    }
                }
                return num;
            }
        }
    }
}
