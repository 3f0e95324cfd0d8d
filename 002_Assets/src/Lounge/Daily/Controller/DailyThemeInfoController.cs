/*
 * One daily-dungeon theme tile. setTheme fills sprite and title and starts the tile locked, and
 * setOpen stores and shows whether it is open. enterTheme shows a toast while closed. Otherwise it
 * stores the theme in TempData, calls the quest manager with it and sends showStageList to the
 * daily camera object.
 */
using UnityEngine;
using A;

public class DailyThemeInfoController : MonoBehaviour {
	public GameObject lockedTheme;
	public UISprite themeSprite;
	public ThemeInfo thisTheme;
	
	public UILabel themeNameLabel;
	
	bool is_open = false;
	
	// Use this for initialization
	void Start () {
	}
	
	public void setTheme(ThemeInfo theme){
		thisTheme = theme;
		name = "ThemeInfo_"+theme.THEME;
		themeSprite.spriteName = theme.SPRITE_NAME;
		themeNameLabel.text = theme.TITLE;
		lockedTheme.SetActive(true);
		themeSprite.MakePixelPerfect();
	}
	
	public void setOpen(bool is_open){
		this.is_open = is_open;
		lockedTheme.SetActive(!is_open);
	}
		
	public void enterTheme(){
		if(!is_open){
			MainViewController.ToastAlert(GameCore.Localizer.Translate("요일 던전이 열리지 않았습니다."));
			return;
		}
		
		// select theme
		TempData.setString("THEME", thisTheme.THEME, false);
		MainDataManager.GetQuestManager().B(thisTheme);
		
		// goto adventure
		RR.B("Camera/02_30_Daily").SendMessage("showStageList");
	}
}
