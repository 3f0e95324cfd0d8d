/*
 * Empty sealed class in namespace A with no members.
 */
namespace A
{
	public sealed class CD
	{
	}
}
