/*
 * An empty interface: it declares no members, so implementing it adds no obligations.
 */
namespace A
{
	public interface LO
	{
	}
}
