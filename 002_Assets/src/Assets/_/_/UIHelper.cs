// 화면에서 쓰는 작은 도우미.
public static class UIHelper
{
	// url 의 그림을 UITexture 에 받아 넣는다 (Util.GameExtensions.LoadTexture 와 같다).
	public static void SetImageFrom(UITexture texture, string url)
	{
		Util.GameExtensions.LoadTexture(texture, url);
	}
}
