/*
 * QSB component that stores a ZVB in cq and returns it from B().
 */
namespace A
{
    public sealed class AWB : QSB, LSB<ZVB>, HSB<ZVB>, GSB
    {
        public ZVB cq;
        public AWB() : base()
        {
        }

        public ZVB B()
        {
            return this.cq;
        }

    }
}
