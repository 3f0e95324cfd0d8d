/*
 * QSB component that stores a ZWB in es and returns it from B().
 */
namespace A
{
    public sealed class AXB : QSB, LSB<ZWB>, HSB<ZWB>, GSB
    {
        public ZWB es;
        public AXB() : base()
        {
        }

        public ZWB B()
        {
            return this.es;
        }

    }
}
