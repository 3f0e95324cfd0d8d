/*
 * QSB component storing a GUB in ae for B(); it implements HSB but not LSB.
 */
namespace A
{
    public class HUB : QSB, HSB<GUB>, GSB
    {
        public GUB ae;
        public HUB() : base()
        {
        }

        public GUB B()
        {
            return this.ae;
        }

    }
}
