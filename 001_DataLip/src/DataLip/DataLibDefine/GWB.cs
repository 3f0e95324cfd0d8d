/*
 * Unsealed QSB component storing an FWB in ct for B(); it implements HSB without LSB.
 */
namespace A
{
    public class GWB : QSB, HSB<FWB>, GSB
    {
        public FWB ct;
        public GWB() : base()
        {
        }

        public FWB B()
        {
            return this.ct;
        }

    }
}
