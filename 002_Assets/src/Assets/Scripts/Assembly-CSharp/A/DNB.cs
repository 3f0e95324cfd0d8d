/*
 * Guild record fields, plus B(), which reports how much of LEVEL is left after the six SKILL_
 * allocations.
 */
namespace A
{
	public sealed class DNB : BLB
	{
		/// <summary>
		/// Returns LEVEL minus the sum of all six SKILL_ fields. Example: LEVEL 10 with SKILL_HP 3
		/// and SKILL_STAGE_GOLD 2 gives 5. The result goes negative when the allocations exceed
		/// LEVEL.
		/// </summary>
		public int B()
		{
			int usedPoints = this.SKILL_STAGE_GOLD + this.SKILL_GROW_EXP + this.SKILL_HP + this.SKILL_JOB_CHANGE_GOLD + this.SKILL_ENCHANT_GOLD + this.SKILL_UPGRADE_GOLD;
			return this.LEVEL - usedPoints;
		}

		public long GUILD_SEQ;

		public string GUILD_NAME = string.Empty;

		public string EMBLEM = string.Empty;

		public string GUILD_STATUS = string.Empty;

		public string REQUEST_TYPE = string.Empty;

		public long MASTER_USER_SEQ;

		public int MEMBER_CNT;

		public int LEVEL;

		public int EXP;

		public int POINT;

		public int EXP_PERC;

		public string GUILD_C_AT = string.Empty;

		public int RANKING;

		public string MAIN_NOTICE = string.Empty;

		public string MASTER_NAME = string.Empty;

		public int SKILL_STAGE_GOLD;

		public int SKILL_GROW_EXP;

		public int SKILL_HP;

		public int SKILL_JOB_CHANGE_GOLD;

		public int SKILL_ENCHANT_GOLD;

		public int SKILL_UPGRADE_GOLD;

		public string STATUS = string.Empty;
	}
}
