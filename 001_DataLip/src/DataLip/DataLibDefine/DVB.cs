/*
 * Serializable USB subtype whose string B hides the B inherited through USB.
 */
namespace A
{
    using System;

    [Serializable]
    public class DVB : USB
    {
        public string B;
        public DVB()
        {
        }

    }
}
