/*
 * QSB component that stores a CYB in ga and returns it from B().
 */
namespace A
{
    public sealed class DYB : QSB, LSB<CYB>, HSB<CYB>, GSB
    {
        public CYB ga;
        public DYB() : base()
        {
        }

        public CYB B()
        {
            return this.ga;
        }

    }
}
