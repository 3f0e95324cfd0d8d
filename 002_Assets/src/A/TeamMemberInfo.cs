/*
 * Team slot record linking a unit and a user to a team by sequences and a position.
 */
namespace A
{
    public sealed class TeamMemberInfo : BLB
    {
        public long SEQ;

        public long TEAM_SEQ;

        public string CREATE_AT = string.Empty;

        public string TEAM_TYPE = string.Empty;

        public long UNIT_SEQ;

        public int POSITION;

        public long USER_SEQ;
    }
}
