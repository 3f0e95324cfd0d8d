using UnityEngine;

public class LevelOpenController : MonoBehaviour {
	public UILabel valueLabel;
    public UISprite ThemeSprite;
    public UISprite MarketSprite;
    public UISprite ArenaSprite;
    public UISprite InfiniteSprite;
    public UISprite BossSprite;

	public void setLevelOpen(TblOpenLevelData lo) {
		string valueStr = "";

		if (lo.OPEN_TYPE == "THEME") {
			TblThemeData td = MainDataManager.instance.getThemeInfo(lo.OPEN_VALUE);
			valueStr = ("_THEME_NAME_ 테마").localize().Replace("_THEME_NAME_", td.TITLE);
            ThemeSprite.spriteName = td.SPRITE_NAME;
            setIcon(ThemeSprite);
		}
		if (lo.OPEN_TYPE == "STAGE") {
            TblStageData sd = MainDataManager.instance.getStageInfo(lo.OPEN_VALUE);
            valueStr = ("_STAGE_NAME_ 스테이지").localize().Replace("_STAGE_NAME_", sd.STAGE_NAME);
            TblThemeData td = sd.getThemeInfo();
            if (td.THEME_TYPE == "BOSS_DUNGEON") {
                BossSprite.spriteName = td.SPRITE_NAME;
                setIcon(BossSprite);
            } else {
                ThemeSprite.spriteName = td.SPRITE_NAME;
                setIcon(ThemeSprite);
            }
		}
		if (lo.OPEN_TYPE == "MARKET") {
            valueStr = "암시장".localize();
            setIcon(MarketSprite);
		}
		if (lo.OPEN_TYPE == "L_MARKET") {
			valueStr = "훈장 상점".localize();
            setIcon(MarketSprite);
		}
		if (lo.OPEN_TYPE == "LEAGUE") {
			valueStr = "대전".localize();
            setIcon(ArenaSprite);
		}

		if (lo.OPEN_TYPE == "ARENA") {
			valueStr = "아레나".localize();
            setIcon(ArenaSprite);
		}

		if (lo.OPEN_TYPE == "INFINITE") {
			valueStr = "무한던전".localize();
            setIcon(InfiniteSprite);
		}

		valueLabel.text = valueStr;
	}

    void setIcon(UISprite sp) {
        ThemeSprite.gameObject.SetActive(ThemeSprite == sp);
        MarketSprite.gameObject.SetActive(MarketSprite == sp);
        ArenaSprite.gameObject.SetActive(ArenaSprite == sp);
        InfiniteSprite.gameObject.SetActive(InfiniteSprite == sp);
        BossSprite.gameObject.SetActive(BossSprite == sp);
    }
}
