/*
 * QSB component that stores a DXB in fc and returns it from B().
 */
namespace A
{
    public sealed class EXB : QSB, LSB<DXB>, HSB<DXB>, GSB
    {
        public DXB fc;
        public EXB() : base()
        {
        }

        public DXB B()
        {
            return this.fc;
        }

    }
}
