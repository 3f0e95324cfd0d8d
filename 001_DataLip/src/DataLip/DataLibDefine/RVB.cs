/*
 * QSB component storing a QVB in bz for B(); it implements HSB but not LSB.
 */
namespace A
{
    public class RVB : QSB, HSB<QVB>, GSB
    {
        public QVB bz;
        public RVB() : base()
        {
        }

        public QVB B()
        {
            return this.bz;
        }

    }
}
