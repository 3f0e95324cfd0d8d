/*
 * QSB component that stores an XXB in fv and returns it from B().
 */
namespace A
{
    public sealed class YXB : QSB, LSB<XXB>, HSB<XXB>, GSB
    {
        public XXB fv;
        public YXB() : base()
        {
        }

        public XXB B()
        {
            return this.fv;
        }

    }
}
