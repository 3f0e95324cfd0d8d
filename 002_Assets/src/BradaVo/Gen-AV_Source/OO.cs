namespace A
{
	public sealed partial class OO
	{
	}
}
