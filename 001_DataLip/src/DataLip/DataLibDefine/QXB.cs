/*
 * Sealed serializable OSB subtype holding a UTB B, strings fp and C, and six bools. The
 * constructor sets all six bools to true, so a new instance starts with every flag on.
 */
namespace A
{
    using System;

    [Serializable]
    public sealed class QXB : OSB
    {
        public UTB B;
        public string fp;
        public string C;
        public bool fo;
        public bool fq;
        public bool D;
        public bool E;
        public bool G;
        public bool H;
        public QXB()
        {
            this.fo = true;
            this.fq = true;
            this.D = true;
            this.E = true;
            this.G = true;
            this.H = true;
        }

    }
}
