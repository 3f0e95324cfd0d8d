/*
 * Flat record for an item product on sale, combining payment and display fields with the item's
 * type, rank, league requirement, gold cost, icon and stats.
 */
namespace A
{
    public sealed class ItemProductInfo : BLB
    {
        public int PRODUCT_ITEM_SEQ;

        public string PAYMENT_TYPE = string.Empty;

        /// <summary>
        /// A float, so a fractional price is possible, while COST_GOLD below is an int.
        /// </summary>
        public float PAYMENT_VALUE;

        public int ITEM_IDX;

        public string DP_YN = string.Empty;

        public string DP_START_AT = string.Empty;

        public string DP_END_AT = string.Empty;

        public string CREATE_AT = string.Empty;

        public int TYPE;

        public int RANK;

        public int REQUIRE_LEAGUE_IDX;

        public int COST_GOLD;

        public string ICON = string.Empty;

        public string NAME = string.Empty;

        public int POWER;

        public int STAMINA;

        public int STRENGTH;

        public int INTELLIGENCE;

        public int AGILITY;
    }
}
