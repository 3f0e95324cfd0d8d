/*
 * Plain record for one awaken skill entry, linked to a user and a unit by USER_SEQ and UNIT_SEQ.
 */
namespace A
{
    public sealed class AwakenSkillInfo : BLB
    {
        public long AS_SEQ;

        public string STATUS = string.Empty;

        public string EQUIPPED = string.Empty;

        public long USER_SEQ;

        public long UNIT_SEQ;

        public int AWAKEN_SKILL_IDX;
    }
}
