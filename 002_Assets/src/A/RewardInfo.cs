/*
 * A reward's type, value and count, with a factory from an MLB stage reward and a mapping from
 * currency types to icon sprite names.
 */
namespace A
{
    public sealed class RewardInfo : BLB
    {
        public string REWARD_TYPE = string.Empty;

        public int REWARD_VALUE;

        public int REWARD_CNT;

        public int JOB_IDX;

        // 스테이지 보상 (MLB) 의 종류, 값, 개수
        public static RewardInfo B(MLB reward)
        {
            // JOB_IDX is not copied and stays 0.
            RewardInfo info = new RewardInfo();
            info.REWARD_TYPE = reward.REWARD_TYPE;
            info.REWARD_VALUE = reward.REWARD_VALUE;
            info.REWARD_CNT = reward.REWARD_CNT;
            return info;
        }

        public string SpriteName
        {
            get
            {
                // Exact, case-sensitive matches on seven currency types, each tested in turn. Any
                // other type, such as an item reward, returns an empty string.
                if (this.REWARD_TYPE == "GOLD")
                {
                    return "Icon_Money_Gold";
                }
                if (this.REWARD_TYPE == "TICKET")
                {
                    return "Icon_Money_Ticket";
                }
                if (this.REWARD_TYPE == "L_TICKET")
                {
                    return "Icon_Money_LeagueTicket";
                }
                if (this.REWARD_TYPE == "GEM")
                {
                    return "Icon_Money_Crystal";
                }
                if (this.REWARD_TYPE == "BADGE")
                {
                    return "Icon_Money_Badge";
                }
                if (this.REWARD_TYPE == "A_BADGE")
                {
                    return "Icon_Money_Badge_Loot";
                }
                if (this.REWARD_TYPE == "F_PT")
                {
                    return "Icon_FPT";
                }
                return string.Empty;
            }
        }
    }
}
