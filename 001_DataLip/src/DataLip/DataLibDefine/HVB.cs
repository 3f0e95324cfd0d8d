/*
 * Serializable record with a single bool B, false by default.
 */
namespace A
{
    using System;

    [Serializable]
    public class HVB : object
    {
        public bool B;
        public HVB()
        {
        }

    }
}
