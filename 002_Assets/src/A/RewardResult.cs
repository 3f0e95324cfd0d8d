/*
 * Reward result with a title, a type and value, MY_SEQ and a success flag.
 */
namespace A
{
    public sealed class RewardResult : BLB
    {
        public string TITLE = string.Empty;

        public string REWARD_TYPE = string.Empty;

        public int REWARD_VALUE;

        public long MY_SEQ;

        public bool RESULT;
    }
}
