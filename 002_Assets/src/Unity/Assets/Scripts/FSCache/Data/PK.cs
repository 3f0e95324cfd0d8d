/*
 * An interface with a single method, B, which returns an RWB.
 */
namespace A
{
	public interface PK
	{
		RWB B();
	}
}
