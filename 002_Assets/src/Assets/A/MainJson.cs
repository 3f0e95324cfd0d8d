namespace A
{
	public sealed class MainJson
	{
		// 메뉴 버튼의 새 소식 표시 (배지)
		public enum BadgeType
		{
			GUILD_REG
		}
	}
}
