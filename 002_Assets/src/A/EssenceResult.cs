/*
 * Result record that pairs a RESULT flag with a UnitInfo and a UserEssence.
 */
namespace A
{
    public sealed class EssenceResult : BLB
    {
        public bool RESULT;

        public UnitInfo UNIT;

        public UserEssence USER_ESSENCE;
    }
}
