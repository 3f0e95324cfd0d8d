/*
 * QSB component storing an SXB in ft for B(); it implements HSB without LSB.
 */
namespace A
{
    public sealed class TXB : QSB, HSB<SXB>, GSB
    {
        public SXB ft;
        public TXB() : base()
        {
        }

        public SXB B()
        {
            return this.ft;
        }

    }
}
