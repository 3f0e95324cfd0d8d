/*
 * Serializable OSB subtype holding two ints, B and C, both zero by default.
 */
namespace A
{
    using System;

    [Serializable]
    public class MUB : OSB
    {
        public int B;
        public int C;
        public MUB()
        {
        }

    }
}
