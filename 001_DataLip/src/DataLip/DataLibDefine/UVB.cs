/*
 * QSB component storing a TVB in ci for B(); it implements HSB without LSB.
 */
namespace A
{
    public sealed class UVB : QSB, HSB<TVB>, GSB
    {
        public TVB ci;
        public UVB() : base()
        {
        }

        public TVB B()
        {
            return this.ci;
        }

    }
}
