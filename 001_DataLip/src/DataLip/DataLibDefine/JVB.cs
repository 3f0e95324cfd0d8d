/*
 * QSB component that stores an IVB in bt and returns it from B().
 */
namespace A
{
    public sealed class JVB : QSB, LSB<IVB>, HSB<IVB>, GSB
    {
        public IVB bt;
        public JVB() : base()
        {
        }

        public IVB B()
        {
            return this.bt;
        }

    }
}
