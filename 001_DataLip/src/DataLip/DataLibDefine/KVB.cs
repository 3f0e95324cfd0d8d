/*
 * Sealed serializable USB subtype adding ESB flags B and string bu.
 */
namespace A
{
    using System;

    [Serializable]
    public sealed class KVB : USB
    {
        public ESB B;
        public string bu;
        public KVB()
        {
        }

    }
}
