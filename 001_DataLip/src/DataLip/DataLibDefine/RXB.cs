/*
 * QSB component storing a QXB in fr for B(); it implements HSB without LSB.
 */
namespace A
{
    public class RXB : QSB, HSB<QXB>, GSB
    {
        public QXB fr;
        public RXB() : base()
        {
        }

        public QXB B()
        {
            return this.fr;
        }

    }
}
