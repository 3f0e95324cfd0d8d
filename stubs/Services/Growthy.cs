// Stand-in for Growthy.Growthy (LINE Growthy analytics SDK): keeps whether it was initialized and started,
// sends nothing.
namespace Growthy
{
	public static class Growthy
	{
		public enum UserLoginType
		{
			None,
			Guest,
			Kakao,
			Twitter,
		}

		static bool initialized;
		static bool started;

		public static void initialize(string applicationId, string applicationKey)
		{
			initialized = true;
		}

		public static bool isInitialized()
		{
			return initialized;
		}

		public static void setLoginUser(string userId, UserLoginType loginType)
		{
		}

		public static bool isStarted()
		{
			return started;
		}

		public static void start()
		{
			started = initialized;
		}

		public static void stop()
		{
			started = false;
		}
	}
}
