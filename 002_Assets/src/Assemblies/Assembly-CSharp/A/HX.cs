/*
 * Reports game analytics events to the Toast Analytics SDK. B must run first: it initializes the
 * SDK with the stored app key, company id and a version string, and on success records activation
 * through C. Every other method returns at once unless that initialization succeeded, and then
 * forwards one event: deactivation, user id, purchase, level-up or friend count.
 */
namespace A
{
	public sealed class HX
	{
		private bool isInitialized;

		private bool isEnabled;

		private readonly string appKey;

		private readonly string companyId;

		public HX()
		{
			this.appKey = "YOUR_APP_KEY";
			this.companyId = "YOUR_COMPANY_ID";
		}

		public void B()
		{
			this.isEnabled = true;
			if (!this.isEnabled)
			{
				return;
			}
			GameLog.Print("TA - ToastAnalytics Init 1.3.5");
			// The "ver" resource must load as a ProgramVersion; otherwise the cast yields null and
			// reading model throws before the SDK is touched.
			global::ProgramVersion programVersion = UnityEngine.Resources.Load("ver") as global::ProgramVersion;
			string text = programVersion.model.B;
			Toast.Analytics.GameAnalytics.setDebugMode(false);
			int num = Toast.Analytics.GameAnalytics.initializeSdk(this.appKey, this.companyId, text, true);
			// A non-zero code leaves isInitialized false, so every later tracking call is skipped.
			if (num != 0)
			{
				GameLog.Print("TA - ToastAnalytics Init FAILED (" + num + ")");
				return;
			}
			this.isInitialized = true;
			this.C();
		}

		public void C()
		{
			if (!this.isEnabled)
			{
				return;
			}
			if (!this.isInitialized)
			{
				return;
			}
			GameLog.Print("TA - Start");
			int num = Toast.Analytics.GameAnalytics.traceActivation();
		}

		public void D()
		{
			if (!this.isEnabled)
			{
				return;
			}
			if (!this.isInitialized)
			{
				return;
			}
			int num = Toast.Analytics.GameAnalytics.traceDeactivation();
		}

		public void B(long userNo, bool useCampaign)
		{
			if (!(this.isEnabled == true))
			{
				return;
			}
			if (!this.isInitialized)
			{
				return;
			}
			// The id sent to the SDK comes from the Firebase manager's mID.
			string mID = global::MainDataManager.GetFirebaseManager().mID;
			GameLog.Print("TA - setUser " + mID);
			int num = Toast.Analytics.GameAnalytics.setUserId(mID, useCampaign);
		}

		public void B(string itemCode, float payment, float unitCost, string currency, int level)
		{
			if (!this.isEnabled)
			{
				return;
			}
			if (!this.isInitialized)
			{
				return;
			}
			int num = Toast.Analytics.GameAnalytics.tracePurchase(itemCode, payment, unitCost, currency, level);
		}

		public void C(int level)
		{
			if (!this.isEnabled)
			{
				return;
			}
			if (!this.isInitialized)
			{
				return;
			}
			GameLog.Print("TA - levelUp " + level);
			int num = Toast.Analytics.GameAnalytics.traceLevelUp(level);
		}

		public void D(int friendCount)
		{
			if (!this.isEnabled)
			{
				return;
			}
			if (!this.isInitialized)
			{
				return;
			}
			GameLog.Print("TA - friend " + friendCount);
			int num = Toast.Analytics.GameAnalytics.traceFriendCount(friendCount);
		}
	}
}
