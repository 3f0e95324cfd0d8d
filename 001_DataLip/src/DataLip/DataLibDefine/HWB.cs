/*
 * Serializable USB subtype adding ESB flags B, which hide USB's string B, and string cu.
 */
namespace A
{
    using System;

    [Serializable]
    public class HWB : USB
    {
        public ESB B;
        public string cu;
        public HWB()
        {
        }

    }
}
