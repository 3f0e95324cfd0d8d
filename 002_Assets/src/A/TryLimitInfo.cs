/*
 * Try limit row: a key type and index, a count and a reset type name.
 */
namespace A
{
    public sealed class TryLimitInfo : BLB
    {
        public int IDX;

        public string TITLE = string.Empty;

        public string KEY_TYPE = string.Empty;

        public int KEY_IDX;

        public int CNT;

        public string RESET_TYPE = string.Empty;
    }
}
