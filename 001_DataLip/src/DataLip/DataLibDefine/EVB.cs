/*
 * QSB component that stores a DVB in bq and returns it from B().
 */
namespace A
{
    public sealed class EVB : QSB, LSB<DVB>, HSB<DVB>, GSB
    {
        public DVB bq;
        public EVB() : base()
        {
        }

        public DVB B()
        {
            return this.bq;
        }

    }
}
