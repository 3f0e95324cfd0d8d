/*
 * QSB component that stores an AYB in fz and returns it from B().
 */
namespace A
{
    public sealed class BYB : QSB, LSB<AYB>, HSB<AYB>, GSB
    {
        public AYB fz;
        public BYB() : base()
        {
        }

        public AYB B()
        {
            return this.fz;
        }

    }
}
