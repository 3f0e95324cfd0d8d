/*
 * Holds one rank value.
 */
namespace A
{
    public sealed class RankInfo : BLB
    {
        public int RANK;
    }
}
