// "텍스트".Localize(): the text in the player's language, as GameCore.Localizer.Translate gives it.
// Callers use it without a using, so it stands in the global namespace.
public static class LocalizeExtensions
{
	public static string Localize(this string defaultValue)
	{
		return GameCore.Localizer.Translate(defaultValue);
	}
}
