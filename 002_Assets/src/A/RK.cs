/*
 * Describes one battle's setup: version, random seed, identifiers, background and stage choices, a
 * tick margin and the participating teams as TK records.
 */
using JetBrains.Annotations;

namespace A
{
	[GameCore.GameData]
    public sealed class RK
    {
        public int version;

        public int seed;

        [NotNull]
        public string uuid;

        [NotNull]
        public string battleId;

        public int backgroundIndex;

        [NotNull]
        public TK[] teams;

        public int marginTicks;

        public string battleType;

        public string stageName;

        public int stageIndex;
    }
}
