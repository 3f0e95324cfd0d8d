/*
 * Job definition: name, type and tier, skill indices, hero level, rank and essence requirements,
 * gold cost, per-stat EXP_ strings, three follow-on job slots and base stat bonuses. KNB resolves
 * its START_JOB_IDX to one of these through the character manager.
 */
namespace A
{
	public sealed class SNB : BLB
	{
		public int JOB_IDX;

		public string JOB_NAME = string.Empty;

		public int JOB_TYPE;

		public string DESCRIPTION = string.Empty;

		/// <summary>
		/// OPEN_YN and DP_YN default to "Y", while most other strings here start empty.
		/// </summary>
		public string OPEN_YN = "Y";

		public string DP_YN = "Y";

		public int TIER;

		public int ACTIVE_SKILL_IDX;

		public int PASSIVE_SKILL_IDX;

		public int REQUIRE_HERO_LEVEL;

		public int REQUIRE_HERO_RANK;

		public int REQUIRE_ESSENCE_IDX;

		public int REQUIRE_ESSENCE_CNT;

		public int COST_GOLD;

		/// <summary>
		/// The EXP_ fields are strings, one per stat named in Item's S_ fields; nothing in this
		/// class parses them.
		/// </summary>
		public string EXP_HP = string.Empty;

		public string EXP_PATT = string.Empty;

		public string EXP_MATT = string.Empty;

		public string EXP_HEAL_POWER = string.Empty;

		public string EXP_PDEF = string.Empty;

		public string EXP_MDEF = string.Empty;

		public string EXP_CRI_POWER = string.Empty;

		public string EXP_ATT_SPEED = string.Empty;

		public string EXP_HITRATE_POWER = string.Empty;

		public string EXP_DODGE_POWER = string.Empty;

		public string EXP_P_PENETRATION = string.Empty;

		public string EXP_M_PENETRATION = string.Empty;

		public string EXP_DAMAGE_REDUCE_POWER = string.Empty;

		public string EXP_SKILL_ATTACK_SPEED = string.Empty;

		public string EXP_REGISTCC = string.Empty;

		public string EXP_REGISTDISEASE = string.Empty;

		/// <summary>
		/// Three job index slots for follow-on jobs.
		/// </summary>
		public int NEXT_JOB_1;

		public int NEXT_JOB_2;

		public int NEXT_JOB_3;

		public int JOB_STAMINA;

		public int JOB_STRENGTH;

		public int JOB_INTELLIGENCE;

		public int JOB_AGILITY;
	}
}
