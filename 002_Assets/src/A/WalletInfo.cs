/*
 * Wallet holding cash and free amounts for gems and gold.
 */
namespace A
{
    public sealed class WalletInfo : BLB
    {
        public int CASH_GEM;

        public int FREE_GEM;

        public int CASH_GOLD;

        public int FREE_GOLD;
    }
}
