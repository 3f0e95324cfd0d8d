/*
 * Flat record for a hero product on sale. It holds payment fields, display window strings and the
 * hero's base profile: name, rank, gender, starting job and level, four stats and the job skill.
 */
namespace A
{
    public sealed class HeroProductInfo : BLB
    {
        public int PRODUCT_HERO_SEQ;

        public string PAYMENT_TYPE = string.Empty;

        /// <summary>
        /// This is a float, unlike the int stats, so a price can carry a fractional part.
        /// </summary>
        public float PAYMENT_VALUE;

        public int HERO_IDX;

        /// <summary>
        /// DP_YN, DP_START_AT, DP_END_AT and CREATE_AT are kept as raw strings, and this class
        /// never parses them.
        /// </summary>
        public string DP_YN = string.Empty;

        public string DP_START_AT = string.Empty;

        public string DP_END_AT = string.Empty;

        public string CREATE_AT = string.Empty;

        public string HERO_NAME = string.Empty;

        public int RANK;

        public string ENAME = string.Empty;

        public string GENDER = string.Empty;

        public int START_JOB_IDX;

        public int TALENT_IDX;

        public int START_LV;

        public int STAMINA;

        public int STRENGTH;

        public int INTELLIGENCE;

        public int AGILITY;

        public int JOB_TYPE;

        public int SPRITE_HEAD;

        public string JOB_NAME = string.Empty;

        public int JOB_SKILL_IDX;

        public int SELL_CNT;
    }
}
