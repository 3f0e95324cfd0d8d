/*
 * QSB component storing an LWB in di for B(); it implements HSB without LSB.
 */
namespace A
{
    public sealed class MWB : QSB, HSB<LWB>, GSB
    {
        public LWB di;
        public MWB() : base()
        {
        }

        public LWB B()
        {
            return this.di;
        }

    }
}
