/*
 * Pairs a URB with a string name; MK passes this context to each handler it builds.
 */
namespace A
{
    public sealed class LK
    {
        public string B;

        public URB zo;

        public LK(URB source, string name)
        {
            B = name;
            zo = source;
        }
    }
}
