/*
 * Serializable SSB subtype with only an empty constructor.
 */
namespace A
{
    using System;

    [Serializable]
    public class ZVB : SSB
    {
        public ZVB()
        {
        }

    }
}
