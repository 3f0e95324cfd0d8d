// Stand-in for the game's action log service (ActionLogStatic: the steps a user takes, sent to the log
// server): sends nothing, writes the step to the console.
public static class ActionLogStatic
{
	public static void LogStep(string step)
	{
		UnityEngine.Debug.Log("ActionLog step " + step);
	}
}
