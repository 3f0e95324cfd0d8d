/*
 * QSB component storing an NWB in dj for B(); it implements HSB without LSB.
 */
namespace A
{
    public sealed class OWB : QSB, HSB<NWB>, GSB
    {
        public NWB dj;
        public OWB() : base()
        {
        }

        public NWB B()
        {
            return this.dj;
        }

    }
}
