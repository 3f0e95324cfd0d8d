using UnityEngine;

// 유닛을 그리는 도구: 유닛 레이어에 영웅의 초상을 만들고, 등급 슬라이더와 테두리를 유닛에 맞춘다.
public static class UIManager
{
	// layer 아래에 유닛의 초상 (스프라이트 SPRITE_NAME) 을 만들어 돌려준다. visible 이 false 이면 숨겨 둔다.
	public static HeroPortraitController setCharSprite(UnitInfo unit, GameObject layer, bool visible)
	{
		return setCharSprite(unit, layer, visible, Vector3.one, Vector3.zero);
	}

	public static HeroPortraitController setCharSprite(UnitInfo unit, GameObject layer, bool visible, Vector3 scale, Vector3 position)
	{
		GameObject go = new GameObject("HeroPortrait");
		go.transform.parent = layer.transform;
		go.transform.localPosition = position;
		go.transform.localScale = scale;

		UISprite sprite = go.AddComponent<UISprite>();
		sprite.spriteName = unit.SPRITE_NAME;
		go.SetActive(visible);
		return go.AddComponent<HeroPortraitController>();
	}

	// 등급 (RANK, 7 단계) 을 슬라이더에 보인다
	public static void setCharGrade(UISlider slider, UnitInfo unit)
	{
		slider.sliderValue = unit.RANK / 7f;
	}

	// 영웅의 테두리 스프라이트
	public static void setFrame(UISprite frame, UnitInfo unit)
	{
		if (frame != null)
		{
			frame.spriteName = unit.HERO.H;
		}
	}

	// 메뉴 탭의 번호
	public enum MENUIDX
	{
		ALLINFO,
	}
}
