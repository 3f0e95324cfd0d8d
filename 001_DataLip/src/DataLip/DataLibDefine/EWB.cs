/*
 * QSB component that stores a DWB in cs and returns it from B().
 */
namespace A
{
    public sealed class EWB : QSB, LSB<DWB>, HSB<DWB>, GSB
    {
        public DWB cs;
        public EWB() : base()
        {
        }

        public DWB B()
        {
            return this.cs;
        }

    }
}
