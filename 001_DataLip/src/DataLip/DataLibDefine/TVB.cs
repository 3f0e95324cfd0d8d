/*
 * Serializable OSB subtype whose float B defaults to 100 and int ch to 10.
 */
namespace A
{
    using System;

    [Serializable]
    public class TVB : OSB
    {
        public float B;
        public int ch;
        public TVB()
        {
            this.B = 100f;
            this.ch = 0x0A;
        }

    }
}
