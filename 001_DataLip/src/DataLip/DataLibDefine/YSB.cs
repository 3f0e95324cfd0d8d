/*
 * QSB component that stores an XSB in h and returns it from B().
 */
namespace A
{
    public sealed class YSB : QSB, LSB<XSB>, HSB<XSB>, GSB
    {
        public XSB h;
        public YSB() : base()
        {
        }

        public XSB B()
        {
            return this.h;
        }

    }
}
