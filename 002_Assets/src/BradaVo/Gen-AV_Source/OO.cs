namespace A
{
	public sealed class OO
	{
	}
}
