/*
 * One league reward rule: a criterion with a limit value, the reward type and value, and display
 * texts for the message and range.
 */
namespace A
{
    public sealed class LeagueRewardInfo : BLB
    {
        public int LEAGUE_REWARD_IDX;

        public string REWARD_CRITERION = string.Empty;

        public int REWARD_CRITERION_LIMIT_VALUE;

        public int REWARD_VALUE;

        public string REWARD_TYPE = string.Empty;

        public string REWARD_MSG = string.Empty;

        public string REWARD_RANGE_TEXT = string.Empty;
    }
}
