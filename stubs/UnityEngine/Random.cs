// Stand-in for UnityEngine.Random.
namespace UnityEngine
{
	public static class Random
	{
		static readonly System.Random source = new System.Random();

		// Inclusive of both ends.
		public static float Range(float min, float max)
		{
			return min + (float)source.NextDouble() * (max - min);
		}

		// Exclusive of max.
		public static int Range(int min, int max)
		{
			return max <= min ? min : source.Next(min, max);
		}

		// From 0 to 1, both ends included.
		public static float value
		{
			get { return (float)source.NextDouble(); }
		}
	}
}
