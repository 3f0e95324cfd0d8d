/*
 * Connects the game to the Growthy SDK. B initializes it; C, once initialization has succeeded,
 * registers the signed-in user from the Firebase manager and then starts tracking through D. D
 * starts only when not already started, and E stops only when running, so repeated calls do
 * nothing extra.
 */
using Growthy;

namespace A
{
	public sealed class IX
	{
		private string applicationId = string.Empty;

		private string applicationKey = string.Empty;

		private string userId = string.Empty;

		public IX(string applicationId, string applicationKey)
		{
			this.applicationId = applicationId;
			this.applicationKey = applicationKey;
		}

		public void B()
		{
			Growthy.Growthy.initialize(string.Empty, string.Empty);
		}

		public void C()
		{
			if (!Growthy.Growthy.isInitialized())
			{
				GameLog.Print("GM init failed");
				return;
			}
			this.userId = global::MainDataManager.GetFirebaseManager().mID;
			Growthy.Growthy.UserLoginType loginType = Growthy.Growthy.UserLoginType.None;
			GameLog.Print("mLoginType: " + global::MainDataManager.GetFirebaseManager().mLoginType + " / mID: " + this.userId);
			// Login type B maps to Kakao and C to Twitter; any other value is sent as a guest with
			// an empty user id.
			switch ((FX.EX)global::MainDataManager.GetFirebaseManager().mLoginType)
			{
			case FX.EX.B:
				loginType = Growthy.Growthy.UserLoginType.Kakao;
				break;
			case FX.EX.C:
				loginType = Growthy.Growthy.UserLoginType.Twitter;
				break;
			default:
				this.userId = string.Empty;
				loginType = Growthy.Growthy.UserLoginType.Guest;
				break;
			}
			Growthy.Growthy.setLoginUser(this.userId, loginType);
			this.D();
		}

		public void D()
		{
			if (!Growthy.Growthy.isInitialized())
			{
				return;
			}
			if (!Growthy.Growthy.isStarted())
			{
				Growthy.Growthy.start();
			}
		}

		public void E()
		{
			if (!Growthy.Growthy.isStarted())
			{
				return;
			}
			Growthy.Growthy.stop();
		}
	}
}
