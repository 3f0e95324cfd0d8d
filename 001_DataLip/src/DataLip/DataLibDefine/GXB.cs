/*
 * QSB component that stores an FXB in fe and returns it from B().
 */
namespace A
{
    public sealed class GXB : QSB, LSB<FXB>, HSB<FXB>, GSB
    {
        public FXB fe;
        public GXB() : base()
        {
        }

        public FXB B()
        {
            return this.fe;
        }

    }
}
