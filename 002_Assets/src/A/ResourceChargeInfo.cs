/*
 * Charge offer for a resource: what is gained, what it costs, a message, the current and maximum
 * use counts, and a long RESET_AT.
 */
namespace A
{
    public sealed class ResourceChargeInfo : BLB
    {
        public string RESOURCE_TYPE = string.Empty;

        public int RESOURCE_VALUE;

        public string PAYMENT_TYPE = string.Empty;

        public int PAYMENT_VALUE;

        public string MESSAGE = string.Empty;

        public int COUNT;

        public int MAX_COUNT;

        public long RESET_AT;
    }
}
