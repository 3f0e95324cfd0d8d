/*
 * QSB component implementing ISB rather than LSB. B() returns the WUB in bk and D() returns the
 * GameObject in bl.
 */
namespace A
{
    using UnityEngine;

    public sealed class XUB : QSB, ISB<WUB>, HSB<WUB>, GSB
    {
        public WUB bk;
        public GameObject bl;
        public XUB() : base()
        {
        }

        public WUB B()
        {
            return this.bk;
        }

        public GameObject D()
        {
            return this.bl;
        }

    }
}
