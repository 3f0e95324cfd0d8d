/*
 * Summon product record with costs, pack data and counters, and two derived values.
 * TryCountResetTime moves the server reset timestamp onto the local clock. TryLimit looks up the
 * try limit for this product from TARGET_KEY and IDX.
 */
using System;
using Util;

namespace A
{
    public sealed class SummonProductInfo : BLB
    {
        public int IDX;

        public string PRODUCT_NAME = string.Empty;

        public string SHORT_DESC = string.Empty;

        public string DESCRIPTION = string.Empty;

        public string COST_TYPE = string.Empty;

        public int COST;

        public string SUMMON_TYPE = string.Empty;

        public string TARGET_KEY = string.Empty;

        public int PACK_COST;

        public int PACK_NUMBER;

        public int USER_TRY_CNT;

        public long RESET_FREE_AT;

        public long RESET_TRY_CNT_AT;

        public long CURRENT_AT;

        public int SUMMARY_CNT;

        public int DP_ORDER;

        /// <summary>
        /// Captured when the object is constructed. TryCountResetTime measures the server-to-local
        /// offset from this moment.
        /// </summary>
        private DateTime createdAt = DateTime.Now;

        public DateTime TryCountResetTime
        {
            get
            {
                // Same shift as ResetTimeInfo.LocalResetTime. The result keeps the gap between
                // RESET_TRY_CNT_AT and CURRENT_AT, measured from createdAt.
                DateTime dateTime = GameExtensions.ToDateTime(this.RESET_TRY_CNT_AT).ToLocalTime();
                TimeSpan timeSpan = this.createdAt - GameExtensions.ToDateTime(this.CURRENT_AT).ToLocalTime();
                DateTime dateTime2 = dateTime + timeSpan;
                // Rebuilding from components drops the milliseconds; for example, 10:15:30.750
                // becomes 10:15:30. The new DateTime has Kind Unspecified, not Local.
                return new DateTime(dateTime2.Year, dateTime2.Month, dateTime2.Day, dateTime2.Hour, dateTime2.Minute, dateTime2.Second, 0);
            }
        }

        public TryLimitInfo TryLimit
        {
            get
            {
                string key;
                // STORE_POINT maps to POINTSUMMON. Every other value, including an empty one, maps
                // to FREE_SUMMON.
                if (this.TARGET_KEY == "STORE_POINT")
                {
                    key = "POINTSUMMON";
                }
                else
                {
                    key = "FREE_SUMMON";
                }
                // Passes this product's IDX with the key, whereas MarketInfo passes 0.
                TryLimitInfo result = MainDataManager.GetStageManager().gig(key, this.IDX);
                return result;
            }
        }
    }
}
