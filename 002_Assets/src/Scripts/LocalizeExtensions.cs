// "텍스트".Localize(): the text in the player's language, as GameCore.Localizer.Translate gives it.
// Callers use it without a using, so it stands in the global namespace.
public static class LocalizeExtensions
{
	public static string Localize(this string defaultValue)
	{
		return GameCore.Localizer.Translate(defaultValue);
	}

	// 다른 이름으로 부르는 곳들: "텍스트".localize(), "텍스트".dataT()
	public static string localize(this string defaultValue)
	{
		return Localize(defaultValue);
	}

	public static string dataT(this string defaultValue)
	{
		return Localize(defaultValue);
	}
}
