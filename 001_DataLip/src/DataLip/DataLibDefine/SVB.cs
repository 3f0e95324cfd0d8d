/*
 * Serializable MSB subtype whose getters return its fields unchanged. B() gives the WTB ca and C()
 * the QSB cg typed as GSB. D(), E(), G(), H() and I() return cc, cf, cd, ce and cb, an order that
 * does not follow the field declarations.
 */
namespace A
{
    using System;

    [Serializable]
    public class SVB : MSB
    {
        public WTB ca;
        public bool cb;
        public bool cc;
        public bool cd;
        public bool ce;
        public bool cf;
        public QSB cg;
        public WTB B()
        {
            return this.ca;
        }

        public GSB C()
        {
            return this.cg;
        }

        public bool D()
        {
            return this.cc;
        }

        public bool E()
        {
            return this.cf;
        }

        public bool G()
        {
            return this.cd;
        }

        public bool H()
        {
            return this.ce;
        }

        public bool I()
        {
            return this.cb;
        }

    }
}
