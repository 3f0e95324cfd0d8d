/*
 * Holds a pair of floats; Table reads B as x and C as y.
 */
namespace A
{
	internal sealed class ER
	{
		public float B;
		public float C;

		public ER(float first, float second)
		{
			B = first;
			C = second;
		}
	}
}
