/*
 * QSB component that stores an HWB in cv and returns it from B().
 */
namespace A
{
    public sealed class IWB : QSB, LSB<HWB>, HSB<HWB>, GSB
    {
        public HWB cv;
        public IWB() : base()
        {
        }

        public HWB B()
        {
            return this.cv;
        }

    }
}
