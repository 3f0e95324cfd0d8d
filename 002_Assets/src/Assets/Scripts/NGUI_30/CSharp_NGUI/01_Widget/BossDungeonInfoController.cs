/*
 * Drives one boss-dungeon entry. setDungeonInfo stores the theme, fills the title and thumbnail,
 * and computes whether the entry is open; setLock runs again whenever MainDataManager raises
 * msg_StageUpdated. enterDungeon uses that result either to start the boss flow or to explain what
 * is still required.
 */
using UnityEngine;
using GameCore;

public class BossDungeonInfoController : MonoBehaviour 
{
	public UILabel nameLabel;
	public GameObject lockedLayer;
	public UILabel LockedDescLabel;
	public UILabel preThemeLabel;
	public UISprite thumbnailSprite;
	public GameObject NewIconLayer;

	private A.ThemeInfo bossTheme;
	private bool enterable;
	
	void Start()
	{
        MainDataManager.instance.AddView(MainDataManager.msg_StageUpdated, gameObject, setLock);
	}

	void loadDungeonInfo()
	{

	}

    public void setDungeonInfo(A.ThemeInfo bossTheme)
	{
        this.bossTheme = bossTheme;
		nameLabel.text = bossTheme.TITLE;
		thumbnailSprite.spriteName = bossTheme.SPRITE_NAME;
		setLock();
	}

	private void setLock()
	{
	    // Asks the stage manager's gie about the theme's FIRST_STAGE. False shows the lock layer
	    // with translated text and blocks entry.
	    bool shows = MainDataManager.GetStageManager().gie("STAGE", bossTheme.FIRST_STAGE);
        if (!shows)
		{
		    LockedDescLabel.text = Localizer.Translate("대기");
			lockedLayer.SetActive(true);
		    enterable = false;
		}
		else
		{
		    enterable = true;
            lockedLayer.SetActive(false);
		}
	}

	public void enterDungeon()
	{
		if(enterable)
		{
            // Saves the chosen THEME to preferences, hands the theme to the quest manager, then
            // sends "showBossInfo" to the boss camera object.
            PlayerPrefsUtil.SetInt("THEME", bossTheme.THEME, false);
            MainDataManager.GetQuestManager().B(bossTheme);
            A.RR.B("Camera/02_10_Boss").SendMessage("showBossInfo");
		}
		else
		{
            // The toast depends on CHECK_TYPE. For "STAGE", LEVEL minus one is passed to git and
            // the returned stage's name fills _STAGE_NAME_, with no toast if it is null. Any other
            // type puts LEVEL into _LEVEL_.
            A.ContentOpenInfo res = MainDataManager.GetStageManager().gif("STAGE", bossTheme.FIRST_STAGE);
            if (res.CHECK_TYPE == "STAGE")
            {
                A.StageInfo s = MainDataManager.GetQuestManager().git(res.LEVEL-1);
                if (s != null)
                {
                    MainViewController.ToastAlert(Localizer.Translate("스테이지 [_STAGE_NAME_] 클리어 후 입장 가능합니다.").Replace("_STAGE_NAME_", s.STAGE_NAME));
                }
            }
            else
            {
                MainViewController.ToastAlert(Localizer.Translate("계정LV _LEVEL_이상 입장 가능합니다.").Replace("_LEVEL_", res.LEVEL.ToString()));
            }
		}
	}
}
