/*
 * Serializable USB subtype whose ESB field B hides USB's string B.
 */
namespace A
{
    using System;

    [Serializable]
    public class PUB : USB
    {
        public ESB B;
        public PUB()
        {
        }

    }
}
