/*
 * QSB component that stores an FVB in br and returns it from B().
 */
namespace A
{
    public sealed class GVB : QSB, LSB<FVB>, HSB<FVB>, GSB
    {
        public FVB br;
        public GVB() : base()
        {
        }

        public FVB B()
        {
            return this.br;
        }

    }
}
