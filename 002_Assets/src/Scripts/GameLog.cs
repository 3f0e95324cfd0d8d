using UnityEngine;

/// <summary>
/// 게임 로그. The game's scripts write their logs here; it writes through Debug.Log.
/// </summary>
public static class GameLog
{
	public static void Print(object message)
	{
		Debug.Log(message);
	}

	public static void Trace(object message)
	{
		Print(message);
	}

	public static void Write(object message)
	{
		Print(message);
	}

	// A.GlobalData's names (TTUtil)
	public static void Log(object message)
	{
		Print(message);
	}

	public static void LogData(object message)
	{
		Print(message);
	}
}
