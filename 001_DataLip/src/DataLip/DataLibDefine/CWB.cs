/*
 * QSB component that stores a BWB in cr and returns it from B().
 */
namespace A
{
    public sealed class CWB : QSB, LSB<BWB>, HSB<BWB>, GSB
    {
        public BWB cr;
        public CWB() : base()
        {
        }

        public BWB B()
        {
            return this.cr;
        }

    }
}
