/*
 * QSB component that stores an LTB in t and returns it from B().
 */
namespace A
{
    public sealed class MTB : QSB, LSB<LTB>, HSB<LTB>, GSB
    {
        public LTB t;
        public MTB() : base()
        {
        }

        public LTB B()
        {
            return this.t;
        }

    }
}
