// Stand-in for NGUI's NGUIDebug: an on-screen log, written to the console.
using UnityEngine;

public static class NGUIDebug
{
	public static void Log(string text)
	{
		Debug.Log(text);
	}
}
