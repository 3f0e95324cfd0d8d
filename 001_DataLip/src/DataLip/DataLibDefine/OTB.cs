/*
 * QSB component storing an NTB in u for B(); it implements HSB without LSB.
 */
namespace A
{
    public sealed class OTB : QSB, HSB<NTB>, GSB
    {
        public NTB u;
        public OTB() : base()
        {
        }

        public NTB B()
        {
            return this.u;
        }

    }
}
