/*
 * Serializable record of a string, a ZXB and a WXB, none set by default.
 */
namespace A
{
    using System;

    [Serializable]
    public class RWB : object
    {
        public string B;
        public ZXB dm;
        public WXB dn;
        public RWB()
        {
        }

    }
}
