/*
 * Ranked reward result: the reward type, value and count, the rank, MY_SEQ and a success flag.
 */
namespace A
{
    public sealed class RankRewardResult : BLB
    {
        public string REWARD_TYPE = string.Empty;

        public int REWARD_VALUE;

        public int REWARD_CNT;

        public int REWARD_RANK;

        public long MY_SEQ;

        public bool RESULT;
    }
}
