/*
 * QSB component that stores a BTB in m and returns it from B().
 */
namespace A
{
    public sealed class CTB : QSB, LSB<BTB>, HSB<BTB>, GSB
    {
        public BTB m;
        public CTB() : base()
        {
        }

        public BTB B()
        {
            return this.m;
        }

    }
}
