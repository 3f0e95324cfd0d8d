/*
 * Serializable SSB subtype adding string fm and an XTB B, set to XTB.C, that hides SSB's bool B.
 */
namespace A
{
    using System;

    [Serializable]
    public class OXB : SSB
    {
        public string fm;
        public XTB B;
        public OXB()
        {
            this.B = XTB.C;
        }

    }
}
