// 번역된 글 (아이템 팝업들이 부르는 이름): Localizer 의 것
public class MultiLang
{
	private static readonly MultiLang instance = new MultiLang();

	public static MultiLang getInstance()
	{
		return instance;
	}

	public string get(string text)
	{
		return GameCore.Localizer.Translate(text);
	}
}
