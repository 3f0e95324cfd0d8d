// The names of the notices that MainDataManager sends to the screens that subscribed to them
// (MainDataManager.Subscribe / bind: a screen's GameObject and the callback to run when the notice comes).
public static class NotiKeys
{
	// the boss dungeon's try count came from the server
	public const string BOSS_TRY_CNT_RESPONSE = "BOSS_TRY_CNT_RESPONSE";

	// the list of all the user's heroes was loaded again
	public const string HERO_ALL_LIST = "HERO_ALL_LIST";

	// a team's members changed
	public const string TEAM_CHANGE = "TEAM_CHANGE";
}
