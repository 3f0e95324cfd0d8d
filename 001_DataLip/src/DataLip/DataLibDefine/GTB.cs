/*
 * QSB component that stores an FTB in o and returns it from B().
 */
namespace A
{
    public sealed class GTB : QSB, LSB<FTB>, HSB<FTB>, GSB
    {
        public FTB o;
        public GTB() : base()
        {
        }

        public FTB B()
        {
            return this.o;
        }

    }
}
