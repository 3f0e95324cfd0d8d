/*
 * QSB component implementing ISB rather than LSB. B() returns the EYB in ge, D() returns the
 * GameObject in gf, and nothing here assigns either field.
 */
namespace A
{
    using UnityEngine;

    public sealed class FYB : QSB, ISB<EYB>, HSB<EYB>, GSB
    {
        public EYB ge;
        public GameObject gf;
        public FYB() : base()
        {
        }

        public EYB B()
        {
            return this.ge;
        }

        public GameObject D()
        {
            return this.gf;
        }

    }
}
