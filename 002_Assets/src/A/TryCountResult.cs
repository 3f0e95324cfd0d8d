/*
 * Server reply to a try-count request: counts, key and reset timestamps, plus a KeyName that
 * combines the key type and index.
 */
namespace A
{
    public sealed class TryCountResult : BLB
    {
        public bool RESULT;

        public string RESULT_CODE;

        public int TRY_CNT;

        public int MAX_TRY_CNT;

        public string KEY_TYPE;

        public int KEY_IDX;

        public long RESET_AT;

        public long COOLTIME_RESET_AT;

        public int COOLTIME_RESET_DIFF;

        public long TRY_CNT_RESET_AT;

        public int TRY_CNT_RESET_DIFF;

        public long CURRENT_AT;

        public string KeyName
        {
            get
            {
                // Returns KEY_TYPE alone when KEY_IDX is 0 or negative, otherwise KEY_TYPE + "_" +
                // KEY_IDX. For example, FREE_SUMMON with 3 gives "FREE_SUMMON_3". A null KEY_TYPE
                // with index 0 returns null, and with index 3 it returns "_3".
                string text = this.KEY_TYPE;
                if (this.KEY_IDX > 0)
                {
                    text = text + "_" + this.KEY_IDX;
                }
                return text;
            }
        }
    }
}
