using UnityEngine;

/// <summary>
/// 스프라이트 도움: 영웅 등급에 맞는 테두리.
/// </summary>
public static class SpriteUtil
{
	public static void setFrame(UISprite frameSprite, A.KNB hero)
	{
		if (frameSprite == null || hero == null)
		{
			return;
		}
		frameSprite.spriteName = hero.H;
	}
}
