/*
 * An empty public base class that holds no state and has only a parameterless constructor.
 */
namespace A
{
	public class FU
	{
		public FU()
		{
		}
	}
}
