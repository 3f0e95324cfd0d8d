using JetBrains.Annotations;

namespace A
{
	[LQ]
    public sealed class WK
    {
        public KYB skillIndex;

        public KYB skillLevel;
    }
}
