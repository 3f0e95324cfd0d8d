/*
 * QSB component storing a WWB in dy for B(); it implements HSB without LSB.
 */
namespace A
{
    public sealed class XWB : QSB, HSB<WWB>, GSB
    {
        public WWB dy;
        public XWB() : base()
        {
        }

        public WWB B()
        {
            return this.dy;
        }

    }
}
