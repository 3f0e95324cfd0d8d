/*
 * QSB component that stores a GYB in gg and returns it from B().
 */
namespace A
{
    public sealed class HYB : QSB, LSB<GYB>, HSB<GYB>, GSB
    {
        public GYB gg;
        public HYB() : base()
        {
        }

        public GYB B()
        {
            return this.gg;
        }

    }
}
