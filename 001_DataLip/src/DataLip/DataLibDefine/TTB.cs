/*
 * QSB component implementing ISB rather than LSB. B() returns the STB in ac and D() returns the
 * GameObject in ad.
 */
namespace A
{
    using UnityEngine;

    public sealed class TTB : QSB, ISB<STB>, HSB<STB>, GSB
    {
        public STB ac;
        public GameObject ad;
        public TTB() : base()
        {
        }

        public STB B()
        {
            return this.ac;
        }

        public GameObject D()
        {
            return this.ad;
        }

    }
}
