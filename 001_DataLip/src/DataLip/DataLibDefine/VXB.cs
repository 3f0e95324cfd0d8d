/*
 * QSB component that stores a UXB in fu and returns it from B().
 */
namespace A
{
    public sealed class VXB : QSB, LSB<UXB>, HSB<UXB>, GSB
    {
        public UXB fu;
        public VXB() : base()
        {
        }

        public UXB B()
        {
            return this.fu;
        }

    }
}
