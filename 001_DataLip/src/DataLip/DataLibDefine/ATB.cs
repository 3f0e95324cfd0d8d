/*
 * QSB component that stores a ZSB in k and returns it from B().
 */
namespace A
{
    public sealed class ATB : QSB, LSB<ZSB>, HSB<ZSB>, GSB
    {
        public ZSB k;
        public ATB() : base()
        {
        }

        public ZSB B()
        {
            return this.k;
        }

    }
}
