/*
 * QSB component storing a KXB in fi for B(); it implements HSB without LSB.
 */
namespace A
{
    public sealed class LXB : QSB, HSB<KXB>, GSB
    {
        public KXB fi;
        public LXB() : base()
        {
        }

        public KXB B()
        {
            return this.fi;
        }

    }
}
