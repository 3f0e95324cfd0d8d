/*
 * Store product record with payment data and display strings. PAYMENT_VALUE is a float, while
 * PAYMENT_DP_VALUE holds a separate string form for display.
 */
namespace A
{
    public sealed class StoreProductInfo : BLB
    {
        public int PRODUCT_SEQ;

        public int STORE_SEQ;

        public string TITLE = string.Empty;

        public int PRODUCT_IDX;

        public string PRODUCT_TYPE = string.Empty;

        public int PRODUCT_VALUE;

        public int C_PRODUCT_VALUE;

        public int F_PRODUCT_VALUE;

        public string PRODUCT_DP_NAME = string.Empty;

        public string PAYMENT_TYPE = string.Empty;

        public float PAYMENT_VALUE;

        public string PAYMENT_DP_VALUE = string.Empty;

        public string SPRITE_NAME = string.Empty;

        public int BADGE_BONUS;

        public string EXTRA_VALUE = string.Empty;
    }
}
