/*
 * QSB component that stores an HXB in ff and returns it from B().
 */
namespace A
{
    public sealed class IXB : QSB, LSB<HXB>, HSB<HXB>, GSB
    {
        public HXB ff;
        public IXB() : base()
        {
        }

        public HXB B()
        {
            return this.ff;
        }

    }
}
