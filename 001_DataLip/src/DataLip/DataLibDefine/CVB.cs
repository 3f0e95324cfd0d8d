/*
 * QSB component storing a BVB in bp for B(); it implements HSB but not LSB.
 */
namespace A
{
    public sealed class CVB : QSB, HSB<BVB>, GSB
    {
        public BVB bp;
        public CVB() : base()
        {
        }

        public BVB B()
        {
            return this.bp;
        }

    }
}
