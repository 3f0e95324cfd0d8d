/*
 * QSB component that stores an MVB in bw and returns it from B().
 */
namespace A
{
    public sealed class NVB : QSB, LSB<MVB>, HSB<MVB>, GSB
    {
        public MVB bw;
        public NVB() : base()
        {
        }

        public MVB B()
        {
            return this.bw;
        }

    }
}
