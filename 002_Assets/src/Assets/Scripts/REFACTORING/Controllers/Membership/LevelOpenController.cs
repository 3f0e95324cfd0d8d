/*
 * Fills one row describing newly opened content: a localized label and one of five icon sprites,
 * chosen by OPEN_TYPE. THEME and STAGE look up a title and a sprite name. STAGE uses the boss
 * sprite when its theme type is BOSS_DUNGEON. An OPEN_TYPE that matches none leaves the label
 * empty and the icons as they were.
 */
using UnityEngine;

public class LevelOpenController : MonoBehaviour {
	public UILabel valueLabel;
    public UISprite ThemeSprite;
    public UISprite MarketSprite;
    public UISprite ArenaSprite;
    public UISprite InfiniteSprite;
    public UISprite BossSprite;

	public void setLevelOpen(A.ContentOpenInfo lo) {
		string valueStr = "";

		if (lo.OPEN_TYPE == "THEME") {
			A.ThemeInfo td = MainDataManager.GetQuestManager().C(lo.OPEN_VALUE);
			// The template is localized first and the name substituted afterwards, so each
			// translation must keep the _THEME_NAME_ token.
			valueStr = ("_THEME_NAME_ 테마").Localize().Replace("_THEME_NAME_", td.TITLE);
            ThemeSprite.spriteName = td.SPRITE_NAME;
            setIcon(ThemeSprite);
		}
		if (lo.OPEN_TYPE == "STAGE") {
            A.StageInfo sd = MainDataManager.GetQuestManager().git(lo.OPEN_VALUE);
            valueStr = ("_STAGE_NAME_ 스테이지").Localize().Replace("_STAGE_NAME_", sd.STAGE_NAME);
            A.ThemeInfo td = sd.GetTheme();
            if (td.THEME_TYPE == "BOSS_DUNGEON") {
                BossSprite.spriteName = td.SPRITE_NAME;
                setIcon(BossSprite);
            } else {
                ThemeSprite.spriteName = td.SPRITE_NAME;
                setIcon(ThemeSprite);
            }
		}
		if (lo.OPEN_TYPE == "MARKET") {
            valueStr = "암시장".Localize();
            setIcon(MarketSprite);
		}
		// MARKET and L_MARKET share one icon, as do LEAGUE and ARENA; only the label differs.
		if (lo.OPEN_TYPE == "L_MARKET") {
			valueStr = "훈장 상점".Localize();
            setIcon(MarketSprite);
		}
		if (lo.OPEN_TYPE == "LEAGUE") {
			valueStr = "대전".Localize();
            setIcon(ArenaSprite);
		}

		if (lo.OPEN_TYPE == "ARENA") {
			valueStr = "아레나".Localize();
            setIcon(ArenaSprite);
		}

		if (lo.OPEN_TYPE == "INFINITE") {
			valueStr = "무한던전".Localize();
            setIcon(InfiniteSprite);
		}

		valueLabel.text = valueStr;
	}

    /// <summary>
    /// Compares references, so only the sprite passed in stays active and the other four are
    /// deactivated.
    /// </summary>
    void setIcon(UISprite sp) {
        ThemeSprite.gameObject.SetActive(ThemeSprite == sp);
        MarketSprite.gameObject.SetActive(MarketSprite == sp);
        ArenaSprite.gameObject.SetActive(ArenaSprite == sp);
        InfiniteSprite.gameObject.SetActive(InfiniteSprite == sp);
        BossSprite.gameObject.SetActive(BossSprite == sp);
    }
}
