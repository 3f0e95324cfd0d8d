/*
 * Serializable SSB subtype that adds no fields or behaviour of its own.
 */
namespace A
{
    using System;

    [Serializable]
    public class AYB : SSB
    {
        public AYB()
        {
        }

    }
}
