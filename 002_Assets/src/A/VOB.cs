namespace A
{
    public sealed class RewardInfo : BLB
    {
        public string REWARD_TYPE = string.Empty;

        public int REWARD_VALUE;

        public int REWARD_CNT;

        public int JOB_IDX;

        public string SpriteName
        {
            get
            {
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
