/*
 * Serializable SSB subtype whose string B hides the bool B from SSB.
 */
namespace A
{
    using System;

    [Serializable]
    public class OVB : SSB
    {
        public string B;
        public OVB()
        {
        }

    }
}
