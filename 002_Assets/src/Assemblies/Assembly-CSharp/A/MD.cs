namespace A
{
	/// <summary>
	/// GX.B 가 받는 값 (GX 는 아무것도 보내지 않으므로 담는 것이 없다).
	/// </summary>
	public sealed class MD
	{
	}
}
