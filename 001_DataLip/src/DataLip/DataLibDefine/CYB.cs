/*
 * Serializable SSB subtype with nothing but an empty constructor.
 */
namespace A
{
    using System;

    [Serializable]
    public class CYB : SSB
    {
        public CYB()
        {
        }

    }
}
