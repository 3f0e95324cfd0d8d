/*
 * Serializable record of five floats and an int. The constructor sets B, G and fs to 1 and leaves
 * C, D and E at zero.
 */
namespace A
{
    using System;

    [Serializable]
    public class SXB : object
    {
        public float B;
        public int fs;
        public float C;
        public float D;
        public float E;
        public float G;
        public SXB()
        {
            this.B = 1f;
            this.fs = 1;
            this.G = 1f;
        }

    }
}
