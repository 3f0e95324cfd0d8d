/*
 * Serializable SSB subtype with string B, hiding SSB's bool B, and int dp defaulting to 10.
 */
namespace A
{
    using System;

    [Serializable]
    public class SWB : SSB
    {
        public string B;
        public int dp;
        public SWB()
        {
            this.dp = 0x0A;
        }

    }
}
