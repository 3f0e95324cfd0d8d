// Stand-in for UnityEngine.Time: game time advances by the host's fixed step a frame.
using System.Diagnostics;

namespace UnityEngine
{
	public static class Time
	{
		static readonly Stopwatch clock = Stopwatch.StartNew();

		public static float time { get; private set; }

		public static float deltaTime { get; private set; }

		public static float timeSinceLevelLoad
		{
			get { return time - levelLoadedAt; }
		}

		internal static float levelLoadedAt;

		internal static void Advance(float step)
		{
			deltaTime = step;
			time += step;
		}

		// Real seconds since the player started, whatever the frames.
		public static float realtimeSinceStartup
		{
			get { return (float)clock.Elapsed.TotalSeconds; }
		}
	}
}
