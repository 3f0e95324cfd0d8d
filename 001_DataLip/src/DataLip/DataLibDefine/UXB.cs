/*
 * Serializable SSB subtype whose string array B hides SSB's bool B.
 */
namespace A
{
    using System;

    [Serializable]
    public class UXB : SSB
    {
        public string[] B;
        public UXB()
        {
        }

    }
}
