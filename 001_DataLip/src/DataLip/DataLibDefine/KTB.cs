/*
 * QSB component that stores a JTB in s and returns it from B().
 */
namespace A
{
    public sealed class KTB : QSB, LSB<JTB>, HSB<JTB>, GSB
    {
        public JTB s;
        public KTB() : base()
        {
        }

        public JTB B()
        {
            return this.s;
        }

    }
}
