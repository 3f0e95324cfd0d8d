// Stand-in for LC, the LINE Game SDK's debug-log switch: the game calls LC.B(false) before initSDK to turn
// the SDK's own logging off. It only keeps the setting.
public static class LC
{
	public static bool enabled;

	public static void B(bool enable)
	{
		enabled = enable;
	}
}
