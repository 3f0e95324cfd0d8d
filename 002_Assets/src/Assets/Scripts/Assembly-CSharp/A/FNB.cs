/*
 * Guild skill definition: key, name, description, points per level and level cap.
 */
namespace A
{
	public sealed class FNB : BLB
	{
		public int GUILD_SKILL_SEQ;

		public string GUILD_SKILL_NAME = string.Empty;

		public string GUILD_SKILL_DESC = string.Empty;

		public int POINT_PER_LEVEL;

		public int MAX_LEVEL;
	}
}
