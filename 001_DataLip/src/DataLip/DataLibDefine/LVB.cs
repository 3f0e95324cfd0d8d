/*
 * QSB component that stores a KVB in bv and returns it from B().
 */
namespace A
{
    public sealed class LVB : QSB, LSB<KVB>, HSB<KVB>, GSB
    {
        public KVB bv;
        public LVB() : base()
        {
        }

        public KVB B()
        {
            return this.bv;
        }

    }
}
