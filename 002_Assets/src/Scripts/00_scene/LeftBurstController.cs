/*
 * Shows one of four hero sprites, chosen by HERO_IDX, plus a texture. Both use the unit's
 * SPRITE_NAME.
 */
using UnityEngine;

public class LeftBurstController : MonoBehaviour {

	public UISprite Hero1Sprite;
	public UISprite Hero2Sprite;
	public UISprite Hero3Sprite;
	public UISprite Hero4Sprite;

	public UITexture HeroTexture;

	public bool isLeft = true;

	public void setHero(UnitInfo unit_info){
		Hero1Sprite.gameObject.SetActive(false);
        Hero2Sprite.gameObject.SetActive(false);
        Hero3Sprite.gameObject.SetActive(false);
        Hero4Sprite.gameObject.SetActive(false);

		UISprite currentHero = null;

		// The index modulo 4 picks the sprite: 6 gives 2 and Hero2Sprite, and 8 gives 0 and
		// Hero4Sprite. HERO_IDX must be non-negative, because a negative remainder matches no case
		// and leaves currentHero null.
		switch(unit_info.HERO_IDX % 4) {
			case 0 :
				currentHero = Hero4Sprite;
				break;
			case 1 :
				currentHero = Hero1Sprite;
				break;
			case 2 :
				currentHero = Hero2Sprite;
				break;
			case 3 :
				currentHero = Hero3Sprite;
				break;
		}
		
		currentHero.spriteName = unit_info.SPRITE_NAME;
		currentHero.MakePixelPerfect();
		currentHero.gameObject.SetActive(true);
		
		FQ.B(HeroTexture, unit_info.SPRITE_NAME, true, null);
	}

}
