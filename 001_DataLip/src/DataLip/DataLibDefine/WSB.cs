/*
 * QSB component that stores a VSB in e and returns it from B().
 */
namespace A
{
    public sealed class WSB : QSB, LSB<VSB>, HSB<VSB>, GSB
    {
        public VSB e;
        public WSB() : base()
        {
        }

        public VSB B()
        {
            return this.e;
        }

    }
}
