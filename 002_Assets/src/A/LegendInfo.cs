/*
 * Legend entry with an id, a USE_YN flag starting at "N", and a reset time string.
 */
namespace A
{
    public sealed class LegendInfo : BLB
    {
        public string LEGEND_ID = string.Empty;

        public string USE_YN = "N";

        public string RESET_AT = string.Empty;
    }
}
