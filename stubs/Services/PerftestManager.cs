// Stand-in for PerftestManager, the performance-test (app monitoring) SDK that the game starts once the
// user is known: J(appKey, userId, appName, version). It keeps what it was given and sends nothing.
public static class PerftestManager
{
	public static string appKey;
	public static string userId;
	public static string appName;
	public static string version;

	public static void J(string appKey, string userId, string appName, string version)
	{
		PerftestManager.appKey = appKey;
		PerftestManager.userId = userId;
		PerftestManager.appName = appName;
		PerftestManager.version = version;
	}
}
