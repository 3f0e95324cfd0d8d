/*
 * Serializable SSB subtype that declares nothing beyond an empty constructor.
 */
namespace A
{
    using System;

    [Serializable]
    public class BWB : SSB
    {
        public BWB()
        {
        }

    }
}
