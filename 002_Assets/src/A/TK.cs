/*
 * Describes one side in a battle: owner details, skill settings, a base-camp skill and an ordered
 * array of waves, each an XK of units. The constructors fill it from a single unit list, a list of
 * unit lists, or an EN record. Callers then read the first wave's units through ftx and the later
 * waves through fty, which wraps them as KL objects with settings from TeamCommon.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace A
{
    [GameCore.GameData]
    public sealed class TK
    {
        public int playerId;

        [NotNull]
        public string name;

        [NotNull]
        public string imageUrl;

        public long userSEQ;

        public int runeSkillIndex;

        public bool isLeftTeam;

        public bool autoJobSkill;

        public bool autoBurstSkill;

        [NotNull]
        public XK[] waves;

        public bool baseCampActivated;

        public bool isTutorialTeam;

        /// <summary>
        /// Initialised before any constructor body runs, so every constructor can set baseCamp's
        /// fields without creating it first.
        /// </summary>
        public WK baseCamp = new WK();

        public TK()
        {
        }

        /// <summary>
        /// Builds a team with exactly one wave; player id, name, image and the auto flags keep
        /// their defaults.
        /// </summary>
        public TK([NotNull] IEnumerable<UnitInfo> units, long userSEQ, int baseCampIndex, int baseCampLevel, bool baseCampActivated)
        {
            this.userSEQ = userSEQ;
            baseCamp.skillIndex = KYB.B(baseCampIndex);
            baseCamp.skillLevel = KYB.B(baseCampLevel);
            this.baseCampActivated = baseCampActivated;
            waves = new[]
            {
                new XK(units)
            };
        }

        /// <summary>
        /// Builds one wave per inner list, keeping list order; an empty unitSet gives an empty
        /// waves array.
        /// </summary>
        public TK([NotNull] List<List<UnitInfo>> unitSet, long userSEQ, int baseCampIndex, int baseCampLevel, bool baseCampActivated)
        {
            this.userSEQ = userSEQ;
            baseCamp.skillIndex = KYB.B(baseCampIndex);
            baseCamp.skillLevel = KYB.B(baseCampLevel);
            this.baseCampActivated = baseCampActivated;
            Queue<XK> queue = new Queue<XK>();
            foreach (List<UnitInfo> units in unitSet)
            {
                queue.Enqueue(new XK(units));
            }
            waves = queue.ToArray();
        }

        /// <summary>
        /// Copies every player field from info and builds one wave per DN in info.waves, in order.
        /// </summary>
        public TK(EN info)
        {
            playerId = info.playerId;
            name = info.name;
            imageUrl = info.imageUrl;
            userSEQ = info.userSEQ;
            runeSkillIndex = info.runeSkillIndex;
            isLeftTeam = info.isLeftTeam;
            autoJobSkill = info.autoJobSkill;
            autoBurstSkill = info.autoBurstSkill;
            baseCamp.skillIndex = KYB.B(info.baseCampIndex);
            baseCamp.skillLevel = KYB.B(info.baseCampLevel);
            baseCampActivated = info.baseCampActivated;
            var queue = new Queue<XK>();
            foreach (DN wave in info.waves)
            {
                queue.Enqueue(new XK(wave.units));
            }
            waves = queue.ToArray();
        }

        public int B()
        {
            return waves.Length;
        }

        [NotNull]
        public IEnumerable<UK> ftx()
        {
            // Needs at least one wave: with an empty waves array, index 0 throws.
            return waves[0].units;
        }

        [NotNull]
        public IEnumerable<OK> fty()
        {
            // Runs on the first MoveNext, not when fty is called, because this is an iterator;
            // each new enumeration fetches TeamCommon.gbr() again.
            CI current = TeamCommon.gbr();
            int i;
            int wavesLength = waves.Length;
            // Starts at 1 because wave 0 is served by ftx. The last wave gets current.D() and the
            // others current.C(): with 3 waves, i=1 uses C() and i=2 uses D(); with one wave
            // nothing is yielded.
            for (i = 1; i < wavesLength; i ++)
            {
                yield return new KL(waves[i].units, current.B(), (i >= wavesLength - 1) ? current.D() : current.C());
            }
        }

        public bool ftz()
        {
            return isLeftTeam;
        }

        public int C()
        {
            return playerId;
        }

        public int D()
        {
            return runeSkillIndex;
        }

        public long fua()
        {
            return userSEQ;
        }

        public bool fuc()
        {
            return autoJobSkill;
        }

        public bool fue()
        {
            return autoBurstSkill;
        }

        [NotNull]
        public string fub()
        {
            return name;
        }

        [NotNull]
        public string fud()
        {
            return imageUrl;
        }
    }
}
