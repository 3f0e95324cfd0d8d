using JetBrains.Annotations;

namespace A
{
    [GameCore.GameData]
    public sealed class XK
    {
        [NotNull]
        public UK[] units;

        public XK()
        {
        }
    }
}
