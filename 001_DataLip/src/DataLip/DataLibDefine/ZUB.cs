/*
 * QSB component storing a YUB in bn for B(); it implements HSB without LSB.
 */
namespace A
{
    public sealed class ZUB : QSB, HSB<YUB>, GSB
    {
        public YUB bn;
        public ZUB() : base()
        {
        }

        public YUB B()
        {
            return this.bn;
        }

    }
}
