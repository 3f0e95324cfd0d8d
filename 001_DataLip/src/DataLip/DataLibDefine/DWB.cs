/*
 * Serializable SSB subtype adding no fields and no behaviour.
 */
namespace A
{
    using System;

    [Serializable]
    public class DWB : SSB
    {
        public DWB()
        {
        }

    }
}
