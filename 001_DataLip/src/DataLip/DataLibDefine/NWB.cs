/*
 * Serializable OSB subtype whose string B defaults to the text "10.0".
 */
namespace A
{
    using System;

    [Serializable]
    public class NWB : OSB
    {
        public string B;
        public NWB()
        {
            this.B = "10.0";
        }

    }
}
