/*
 * QSB component storing a PSB in a for B(); it implements HSB without LSB.
 */
namespace A
{
    public sealed class RSB : QSB, HSB<PSB>, GSB
    {
        public PSB a;
        public RSB() : base()
        {
        }

        public PSB B()
        {
            return this.a;
        }

    }
}
