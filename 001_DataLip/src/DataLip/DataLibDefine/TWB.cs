/*
 * QSB component that stores an SWB in dq and returns it from B().
 */
namespace A
{
    public sealed class TWB : QSB, LSB<SWB>, HSB<SWB>, GSB
    {
        public SWB dq;
        public TWB() : base()
        {
        }

        public SWB B()
        {
            return this.dq;
        }

    }
}
