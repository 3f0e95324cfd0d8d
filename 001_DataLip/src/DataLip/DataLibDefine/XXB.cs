/*
 * Serializable SSB subtype whose string array B hides SSB's bool B.
 */
namespace A
{
    using System;

    [Serializable]
    public class XXB : SSB
    {
        public string[] B;
        public XXB()
        {
        }

    }
}
