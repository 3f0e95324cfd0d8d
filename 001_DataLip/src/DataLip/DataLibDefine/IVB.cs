/*
 * Sealed serializable USB subtype adding ESB flags B and string bs.
 */
namespace A
{
    using System;

    [Serializable]
    public sealed class IVB : USB
    {
        public ESB B;
        public string bs;
        public IVB()
        {
        }

    }
}
