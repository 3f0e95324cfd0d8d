// Stand-in for UnityEngine.Debug: writes to the console.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
			Application.Logged(message, LogType.Log);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
			Application.Logged(message, LogType.Warning);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
			Application.Logged(message, LogType.Error);
		}

		public static void LogException(Exception exception)
		{
			Console.Error.WriteLine("Exception: " + exception);
			Application.Logged(exception, LogType.Exception);
		}

		// The object a message is about (context) has no console of its own: the message is written as without it.
		public static void Log(object message, Object context)
		{
			Log(message);
		}

		public static void LogWarning(object message, Object context)
		{
			LogWarning(message);
		}

		public static void LogError(object message, Object context)
		{
			LogError(message);
		}

		// Lines drawn in the editor's scene view: there is none.
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest)
		{
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
		{
		}
	}
}
