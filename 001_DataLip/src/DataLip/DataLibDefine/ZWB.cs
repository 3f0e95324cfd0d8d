/*
 * Serializable SSB subtype whose ESB field B hides the bool B from SSB.
 */
namespace A
{
    using System;

    [Serializable]
    public class ZWB : SSB
    {
        public ESB B;
        public ZWB()
        {
        }

    }
}
