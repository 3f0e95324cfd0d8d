/*
 * Skill index and level as KYB values, used for skills, talents, accessories and base camp.
 */
using JetBrains.Annotations;

namespace A
{
	[GameCore.GameData]
    public sealed class WK
    {
        public KYB skillIndex;

        public KYB skillLevel;
    }
}
