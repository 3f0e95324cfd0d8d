/*
 * Level-open record: an index, an EXP value and what that level opens.
 */
namespace A
{
    public sealed class LevelOpenInfo : BLB
    {
        public int IDX;

        public int EXP;

        public string OPEN_TYPE = string.Empty;

        public int OPEN_VALUE;
    }
}
