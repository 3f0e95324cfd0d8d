/*
 * QSB component that stores an HTB in r and returns it from B().
 */
namespace A
{
    public sealed class ITB : QSB, LSB<HTB>, HSB<HTB>, GSB
    {
        public HTB r;
        public ITB() : base()
        {
        }

        public HTB B()
        {
            return this.r;
        }

    }
}
