/*
 * Serializable set of five bool flags, B through G, all false initially.
 */
namespace A
{
    using System;

    [Serializable]
    public class KUB : object
    {
        public bool B;
        public bool C;
        public bool D;
        public bool E;
        public bool G;
        public KUB()
        {
        }

    }
}
