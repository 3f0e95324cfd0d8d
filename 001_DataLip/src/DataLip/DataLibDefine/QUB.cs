/*
 * QSB component that stores a PUB in aj and returns it from B().
 */
namespace A
{
    public sealed class QUB : QSB, LSB<PUB>, HSB<PUB>, GSB
    {
        public PUB aj;
        public QUB() : base()
        {
        }

        public PUB B()
        {
            return this.aj;
        }

    }
}
