/*
 * QSB component storing an IUB in af for B(); it implements HSB but not LSB.
 */
namespace A
{
    public class JUB : QSB, HSB<IUB>, GSB
    {
        public IUB af;
        public JUB() : base()
        {
        }

        public IUB B()
        {
            return this.af;
        }

    }
}
