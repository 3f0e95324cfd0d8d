/*
 * QSB component that stores a VVB in cj and returns it from B().
 */
namespace A
{
    public sealed class WVB : QSB, LSB<VVB>, HSB<VVB>, GSB
    {
        public VVB cj;
        public WVB() : base()
        {
        }

        public VVB B()
        {
            return this.cj;
        }

    }
}
