/*
 * QSB component storing a MUB in ah for B(); it implements HSB but not LSB.
 */
namespace A
{
    public class NUB : QSB, HSB<MUB>, GSB
    {
        public MUB ah;
        public NUB() : base()
        {
        }

        public MUB B()
        {
            return this.ah;
        }

    }
}
