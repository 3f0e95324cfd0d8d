/*
 * QSB component that stores a DTB in n and returns it from B().
 */
namespace A
{
    public sealed class ETB : QSB, LSB<DTB>, HSB<DTB>, GSB
    {
        public DTB n;
        public ETB() : base()
        {
        }

        public DTB B()
        {
            return this.n;
        }

    }
}
