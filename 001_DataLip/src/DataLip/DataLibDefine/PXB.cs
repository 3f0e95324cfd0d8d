/*
 * QSB component that stores an OXB in fn and returns it from B().
 */
namespace A
{
    public sealed class PXB : QSB, LSB<OXB>, HSB<OXB>, GSB
    {
        public OXB fn;
        public PXB() : base()
        {
        }

        public OXB B()
        {
            return this.fn;
        }

    }
}
