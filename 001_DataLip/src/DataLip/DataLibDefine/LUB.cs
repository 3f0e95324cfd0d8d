/*
 * QSB component storing a KUB in ag for B(); it implements HSB but not LSB.
 */
namespace A
{
    public class LUB : QSB, HSB<KUB>, GSB
    {
        public KUB ag;
        public LUB() : base()
        {
        }

        public KUB B()
        {
            return this.ag;
        }

    }
}
