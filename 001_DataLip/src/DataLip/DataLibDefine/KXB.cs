/*
 * Sealed serializable wrapper for an array of JXB records, null until assigned.
 */
namespace A
{
    using System;

    [Serializable]
    public sealed class KXB : object
    {
        public JXB[] B;
        public KXB()
        {
        }

    }
}
