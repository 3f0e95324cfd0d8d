// Stand-in for Toast.Analytics.GameAnalytics (Toast Analytics SDK): records nothing and sends nothing;
// each call answers 0 (success) as the SDK does when it accepts a trace.
namespace Toast.Analytics
{
	public static class GameAnalytics
	{
		public static void setDebugMode(bool enable)
		{
		}

		public static int initializeSdk(string appKey, string companyId, string appVersion, bool useLoggingUserId)
		{
			return 0;
		}

		public static int traceActivation()
		{
			return 0;
		}

		public static int traceDeactivation()
		{
			return 0;
		}

		public static int setUserId(string userId, bool useCampaignOrPromotion)
		{
			return 0;
		}

		public static int tracePurchase(string itemCode, float payment, float unitCost, string currency, int level)
		{
			return 0;
		}

		public static int traceLevelUp(int level)
		{
			return 0;
		}

		public static int traceFriendCount(int friendCount)
		{
			return 0;
		}
	}
}
