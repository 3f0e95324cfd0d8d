/*
 * QSB component storing a UWB in dt for B(); it implements HSB but not LSB.
 */
namespace A
{
    public class VWB : QSB, HSB<UWB>, GSB
    {
        public UWB dt;
        public VWB() : base()
        {
        }

        public UWB B()
        {
            return this.dt;
        }

    }
}
