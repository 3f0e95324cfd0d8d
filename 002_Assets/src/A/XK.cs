using JetBrains.Annotations;

namespace A
{
    [LQ]
    public sealed class XK
    {
        [NotNull]
        public UK[] units;

        public XK()
        {
        }
    }
}
