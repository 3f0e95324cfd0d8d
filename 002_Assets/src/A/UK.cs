/*
 * Holds one unit's battle data, with most numbers kept as KYB values, and converts between it and
 * UnitInfo. VK.B copies identity, attributes, combat stats and skill slots from a UnitInfo into a
 * new UK and keeps the source in unit_info. VK.C copies only identity, level, rank and the four
 * attributes back, and fuf builds just the attribute block. UK.B resolves the unit's QK from its
 * job index.
 */
using JetBrains.Annotations;

namespace A
{
	[GameCore.GameData]
    public sealed class UK
    {
        public KYB heroIndex;

        public KYB unitLevel;

        public KYB unitRank;

        public KYB ghs;

        public int enchantLevel;

        public bool isBoss;

        public KYB jobIndex;

        public int jobType;

        public int spriteHeadIndex;

        [NotNull]
        public string unitName;

        public long userSeq;

        public ZXB stat;

        public WXB stat2;

        public WK[] activeSkills;

        public WK[] passiveSkills;

        /// <summary>
        /// 특성
        /// </summary>
        public WK[] talents;

        /// <summary>
        /// 장신구
        /// </summary>
        public WK[] accessories;

        /// <summary>
        /// Set by VK.B to the UnitInfo this UK was built from.
        /// </summary>
        public UnitInfo unit_info;

        public QK B()
        {
            // Turns jobIndex back into an int with KYB.C and looks up the QK through
            // SecureJobPreset.fzq.
            return SecureJobPreset.fzq(KYB.C(jobIndex));
        }
    }

    public static class VK
    {
        /// <summary>
        /// Each KYB field comes from KYB.B on the matching UnitInfo value; jobType,
        /// spriteHeadIndex, enchantLevel and unitName are copied as plain values.
        /// </summary>
        [NotNull]
        public static UK B([NotNull] this UnitInfo unitInfo)
        {
            var remoteUnitInfo = new UK();
            remoteUnitInfo.unit_info = unitInfo;
            remoteUnitInfo.userSeq = unitInfo.USER_SEQ;
            remoteUnitInfo.heroIndex = KYB.B(unitInfo.HERO_IDX);
            remoteUnitInfo.unitLevel = KYB.B(unitInfo.LEVEL);
            remoteUnitInfo.unitRank = KYB.B(unitInfo.RANK);
            remoteUnitInfo.ghs = KYB.B(unitInfo.G_H_S);
            // Only an exact "Y" marks a boss; "N", lowercase, null or any other value gives false.
            remoteUnitInfo.isBoss = unitInfo.BOSS_YN == "Y";
            remoteUnitInfo.jobIndex = KYB.B(unitInfo.JOB_IDX);
            remoteUnitInfo.jobType = unitInfo.JOB_TYPE;
            remoteUnitInfo.spriteHeadIndex = unitInfo.SPRITE_HEAD;
            remoteUnitInfo.enchantLevel = unitInfo.BUILDUP_PT;
            remoteUnitInfo.unitName = unitInfo.HERO_NAME;
            // Attributes map to ZXB as fy stamina, fw strength, fx intelligence and E agility; fuf
            // and VK.C use the same mapping.
            ZXB stat = new ZXB();
            stat.fy = KYB.B(unitInfo.STAMINA);
            stat.fw = KYB.B(unitInfo.STRENGTH);
            stat.fx = KYB.B(unitInfo.INTELLIGENCE);
            stat.E = KYB.B(unitInfo.AGILITY);
            remoteUnitInfo.stat = stat;
            WXB stat2 = new WXB();
            stat2.B = KYB.B(unitInfo.S_HP);
            stat2.C = KYB.B(unitInfo.PATT);
            stat2.D = KYB.B(unitInfo.MATT);
            stat2.E = KYB.B(unitInfo.PDEF);
            stat2.G = KYB.B(unitInfo.MDEF);
            stat2.H = KYB.B(unitInfo.HEAL_POWER);
            stat2.I = KYB.B(unitInfo.CRI_POWER);
            stat2.J = KYB.B(unitInfo.HITRATE_POWER);
            stat2.K = KYB.B(unitInfo.DODGE_POWER);
            stat2.M = KYB.B(unitInfo.P_PENETRATION);
            stat2.N = KYB.B(unitInfo.M_PENETRATION);
            stat2.O = KYB.B(unitInfo.ATT_SPEED);
            stat2.P = KYB.B(unitInfo.SKILL_ATTACK_SPEED);
            stat2.S = KYB.B(unitInfo.REGISTCC);
            stat2.R = KYB.B(unitInfo.REGISTDISEASE);
            stat2.U = KYB.B(unitInfo.DAMAGE_REDUCE_POWER);
            remoteUnitInfo.stat2 = stat2;
            // One queue is reused for every skill list. ToArray copies its current contents into a
            // new array, and Clear before the next list keeps entries from carrying over.
            System.Collections.Generic.Queue<WK> queue = new System.Collections.Generic.Queue<WK>();
            // Exactly one active skill and one talent are always stored, even when their index is
            // 0.
            queue.Enqueue(new WK
            {
                skillIndex = KYB.B(unitInfo.ACTIVE_SKILL_IDX),
                skillLevel = KYB.B(unitInfo.ACTIVE_SKILL_LV)
            });
            remoteUnitInfo.activeSkills = queue.ToArray();
            queue.Clear();
            queue.Enqueue(new WK
            {
                skillIndex = KYB.B(unitInfo.TALENT_IDX),
                skillLevel = KYB.B(unitInfo.TALENT_LV)
            });
            remoteUnitInfo.talents = queue.ToArray();
            queue.Clear();

            UserAccessory accessory = unitInfo.ACCESSORY;
            // An accessory is added only when present with a positive USER_ACCESSORY_SEQ;
            // otherwise accessories is an empty array, not null.
            if (accessory != null && accessory.USER_ACCESSORY_SEQ > 0L)
            {
                queue.Enqueue(new WK
                {
                    skillIndex = KYB.B(accessory.ACCESSORY_IDX),
                    skillLevel = KYB.B(accessory.LEVEL)
                });
            }
            remoteUnitInfo.accessories = queue.ToArray();
            queue.Clear();

            // Passive slots are read in order 1 to 4 and stop at the first zero index: indices 12,
            // 0, 7, 3 give only the first passive, and slots 3 and 4 are ignored.
            if (unitInfo.PASSIVE_SKILL_1_IDX != 0)
            {
                queue.Enqueue(new WK
                {
                    skillIndex = KYB.B(unitInfo.PASSIVE_SKILL_1_IDX),
                    skillLevel = KYB.B(unitInfo.PASSIVE_SKILL_1_LV)
                });
                if (unitInfo.PASSIVE_SKILL_2_IDX != 0)
                {
                    queue.Enqueue(new WK
                    {
                        skillIndex = KYB.B(unitInfo.PASSIVE_SKILL_2_IDX),
                        skillLevel = KYB.B(unitInfo.PASSIVE_SKILL_2_LV)
                    });
                    if (unitInfo.PASSIVE_SKILL_3_IDX != 0)
                    {
                        queue.Enqueue(new WK
                        {
                            skillIndex = KYB.B(unitInfo.PASSIVE_SKILL_3_IDX),
                            skillLevel = KYB.B(unitInfo.PASSIVE_SKILL_3_LV)
                        });
                        if (unitInfo.PASSIVE_SKILL_4_IDX != 0)
                        {
                            queue.Enqueue(new WK
                            {
                                skillIndex = KYB.B(unitInfo.PASSIVE_SKILL_4_IDX),
                                skillLevel = KYB.B(unitInfo.PASSIVE_SKILL_4_LV)
                            });
                        }
                    }
                }
            }

            remoteUnitInfo.passiveSkills = queue.ToArray();

            return remoteUnitInfo;
        }

        [NotNull]
        public static UnitInfo C([NotNull] this UK uk)
        {
            // Only userSeq, hero, level, rank, ghs, boss flag, job, enchant level and the four
            // attributes are written back; jobType, name, combat stats and skills are not, so a
            // round trip through VK.B and VK.C drops them.
            UnitInfo unitInfo = new UnitInfo();
            unitInfo.USER_SEQ = uk.userSeq;
            unitInfo.HERO_IDX = KYB.C(uk.heroIndex);
            unitInfo.LEVEL = KYB.C(uk.unitLevel);
            unitInfo.RANK = KYB.C(uk.unitRank);
            unitInfo.G_H_S = KYB.C(uk.ghs);
            // Writes "Y" or "N", the value VK.B checks for, so the boss flag survives a round
            // trip.
            unitInfo.BOSS_YN = (uk.isBoss ? "Y" : "N");
            unitInfo.JOB_IDX = KYB.C(uk.jobIndex);
            unitInfo.BUILDUP_PT = uk.enchantLevel;
            // Reads uk.stat directly, so a UK whose stat is null throws here; UKs built by VK.B
            // always have one.
            unitInfo.STAMINA = KYB.C(uk.stat.fy);
            unitInfo.STRENGTH = KYB.C(uk.stat.fw);
            unitInfo.INTELLIGENCE = KYB.C(uk.stat.fx);
            unitInfo.AGILITY = KYB.C(uk.stat.E);
            return unitInfo;
        }

        /// <summary>
        /// Builds only the attribute block, with the same field mapping VK.B uses.
        /// </summary>
        [NotNull]
        public static ZXB fuf([NotNull] UnitInfo unitInfo)
        {
            return new ZXB()
            {
                E = KYB.B(unitInfo.AGILITY),
                fx = KYB.B(unitInfo.INTELLIGENCE),
                fy = KYB.B(unitInfo.STAMINA),
                fw = KYB.B(unitInfo.STRENGTH)
            };
        }
    }
}
