/*
 * Serializable USB subtype with ESB flags in B, hiding USB's string B; fd defaults to "5.0".
 */
namespace A
{
    using System;

    [Serializable]
    public class FXB : USB
    {
        public ESB B;
        public string fd;
        public FXB()
        {
            this.fd = "5.0";
        }

    }
}
