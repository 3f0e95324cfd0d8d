/*
 * Holds an account's level, experience and VIP values; ACCOUNT_EXP_PERC gives ACCOUNT_EXP as a
 * percentage of the level's maximum, truncated to one decimal.
 */
namespace A
{
	public sealed class UserAccount : BLB
	{
		public UserAccount()
		{
		}

		public float ACCOUNT_EXP_PERC
		{
			get
			{
				float expMax = MainDataManager.GetStageManager().D( ACCOUNT_LV );
				int expPermil = (int)((float)ACCOUNT_EXP / expMax * 1000f);
				return (float)expPermil / 10f;
			}
		}

		public long USER_SEQ;
		public int ACCOUNT_LV;
		public int ACCOUNT_EXP;
		public int TOTAL_EXP;
		public int VIP_LV;
		public int VIP_POINT;
		public long S_NOW;
		public string S_NOW2 = string.Empty;
	}
}
