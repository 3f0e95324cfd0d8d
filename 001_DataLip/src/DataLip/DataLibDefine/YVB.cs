/*
 * QSB component implementing ISB rather than LSB. B() returns the XVB in co and D() returns the
 * GameObject in cp.
 */
namespace A
{
    using UnityEngine;

    public sealed class YVB : QSB, ISB<XVB>, HSB<XVB>, GSB
    {
        public XVB co;
        public GameObject cp;
        public YVB() : base()
        {
        }

        public XVB B()
        {
            return this.co;
        }

        public GameObject D()
        {
            return this.cp;
        }

    }
}
