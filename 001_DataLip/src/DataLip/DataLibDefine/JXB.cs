/*
 * Sealed serializable record whose constructor sets B to 20001 and fh to true. fg and C stay zero.
 */
namespace A
{
    using System;

    [Serializable]
    public sealed class JXB : object
    {
        public float fg;
        public bool fh;
        public int B;
        public float C;
        public JXB()
        {
            this.B = 20001;
            this.fh = true;
        }

    }
}
