/*
 * QSB component that stores an OVB in bx and returns it from B().
 */
namespace A
{
    public sealed class PVB : QSB, LSB<OVB>, HSB<OVB>, GSB
    {
        public OVB bx;
        public PVB() : base()
        {
        }

        public OVB B()
        {
            return this.bx;
        }

    }
}
