/*
 * One tip: an index and its text.
 */
namespace A
{
    public sealed class TipInfo : BLB
    {
        public int TIP_IDX;

        public string TIP = string.Empty;
    }
}
