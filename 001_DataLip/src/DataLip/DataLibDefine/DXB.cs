/*
 * Serializable SSB subtype whose constructor sets B to 100, ex to XTB.C and fa to FUB.D. Its float
 * B hides the bool B from SSB.
 */
namespace A
{
    using System;

    [Serializable]
    public class DXB : SSB
    {
        public YTB ey;
        public string ez;
        public float B;
        public XTB ex;
        public float C;
        public float D;
        public float E;
        public float G;
        public FUB fa;
        public int fb;
        public DXB()
        {
            this.B = 100f;
            this.ex = XTB.C;
            this.fa = FUB.D;
        }

    }
}
