/*
 * Level reward row: a level plus a reward type and a long value.
 */
namespace A
{
    public sealed class LevelRewardInfo : BLB
    {
        public int IDX;

        public int LEVEL;

        public string REWARD_TYPE = string.Empty;

        public long REWARD_VALUE;
    }
}
