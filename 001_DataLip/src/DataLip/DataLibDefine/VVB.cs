/*
 * Serializable SSB subtype that adds no fields of its own.
 */
namespace A
{
    using System;

    [Serializable]
    public class VVB : SSB
    {
        public VVB()
        {
        }

    }
}
