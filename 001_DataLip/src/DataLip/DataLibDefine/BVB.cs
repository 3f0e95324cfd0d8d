/*
 * Serializable OSB subtype carrying an array of AVB records in B.
 */
namespace A
{
    using System;

    [Serializable]
    public class BVB : OSB
    {
        public AVB[] B;
        public BVB()
        {
        }

    }
}
