using UnityEngine;

// 로비 뒤의 배경 (Camera_for_Theme 에 붙는다).
// drawLast: 마지막으로 그린 배경을 다시 그린다. SetUserBaseCamp: 유저의 베이스캠프 배경을 그린다.
// 배경 그림은 "bg_<배경 이름>" 이며 자식의 UITexture 에 넣는다.
public class LobbyBgController : MonoBehaviour
{
	public const string BaseCampBg = "BASECAMP";

	private static string lastBg = BaseCampBg;

	public string currentBg = string.Empty;

	public void drawLast()
	{
		Draw(lastBg);
	}

	public void SetUserBaseCamp()
	{
		Draw(BaseCampBg);
	}

	public void Draw(string bg)
	{
		currentBg = bg;
		lastBg = bg;
		UITexture texture = GetComponentInChildren<UITexture>();
		if (texture != null)
		{
			FQ.B(texture, "bg_" + bg, true);
		}
	}
}
