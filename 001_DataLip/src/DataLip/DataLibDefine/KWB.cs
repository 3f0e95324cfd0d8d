/*
 * QSB component that stores a JWB in cx and returns it from B().
 */
namespace A
{
    public sealed class KWB : QSB, LSB<JWB>, HSB<JWB>, GSB
    {
        public JWB cx;
        public KWB() : base()
        {
        }

        public JWB B()
        {
            return this.cx;
        }

    }
}
