/*
 * QSB component that stores a PTB in w and returns it from B().
 */
namespace A
{
    public sealed class QTB : QSB, LSB<PTB>, HSB<PTB>, GSB
    {
        public PTB w;
        public QTB() : base()
        {
        }

        public PTB B()
        {
            return this.w;
        }

    }
}
