/*
 * Record for one content-open rule, with a level, a check type, an open type and value, and an
 * optional prefab name.
 */
namespace A
{
    public sealed class ContentOpenInfo : BLB
    {
        public int IDX;

        public int LEVEL;

        public string CHECK_TYPE = string.Empty;

        public int OPEN_VALUE;

        public string OPEN_TYPE = string.Empty;

        public int GUIDE_ONLY;

        public string REL_PREFAB = string.Empty;

        /// <summary>
        /// True only when GUIDE_ONLY is exactly 1; a value of 0, 2 or any other number reads as
        /// false.
        /// </summary>
        public bool IsGuideOnly
        {
            get
            {
                return this.GUIDE_ONLY == 1;
            }
        }
    }
}
