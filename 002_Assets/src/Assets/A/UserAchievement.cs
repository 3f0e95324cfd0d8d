/*
 * Holds one achievement record of a user; ACHIEVEMENT looks up its definition by ACHIEVEMENT_IDX
 * on every read, without caching.
 */
namespace A
{
	public sealed class UserAchievement : BLB
	{
		public UserAchievement()
		{
		}

		public CMB ACHIEVEMENT
		{
			get
			{
				var achieveInfo = MainDataManager.GetStageManager().B( this.ACHIEVEMENT_IDX );
				return achieveInfo;
			}
		}

		public long USER_ACHIEV_SEQ;
		public int ACHIEVEMENT_IDX;
		public long ACHIEV_AT;
		public string STATUS = string.Empty;
		public string TYPE = string.Empty;
		public long CREATE_AT;
		public int NOW_VALUE;
		public int START_IDX;
	}
}
