/*
 * Drives one theme tile on the adventure map. setTheme fills the tile from a ThemeInfo, then
 * setUserTheme picks the look from gie, gif and the user's gon record. Start subscribes
 * setUserTheme to the USER_THEME and USER_LEVEL events, so the tile redraws when either changes.
 * enterTheme repeats the gie check when tapped. When gie is false it shows a toast and stops;
 * otherwise it stores the theme in TempData and sends showStageList to the adventure camera
 * object.
 */
using UnityEngine;
using A;

public class ThemeInfoController : MonoBehaviour {
	public GameObject lockedTheme;
	public UISprite themeSprite;
	public ThemeInfo thisTheme;
	
	public UILabel themeNameLabel;

	public UILabel LockedDescLabel;

	public GameObject NewIconLayer;

	private StageClearInfo userTheme;

	// Use this for initialization
	void Start () {
		// Both events call the same handler, which returns early until setTheme has assigned
		// thisTheme.
		MainDataManager.GetEquipCharManager().B(UserDataManager.DataEvent.USER_THEME, gameObject, setUserTheme);
		MainDataManager.GetEquipCharManager().B(UserDataManager.DataEvent.USER_LEVEL, gameObject, setUserTheme);
	}

	public void setTheme(ThemeInfo theme){
		thisTheme = theme;
		// Renames the GameObject, so theme 3 becomes ThemeInfo_3.
		name = "ThemeInfo_"+theme.THEME;
		themeSprite.spriteName = theme.SPRITE_NAME;
		themeNameLabel.text = theme.TITLE;

		setUserTheme();
	}

	public void setUserTheme(){
		if(thisTheme == null){return;}

		userTheme = MainDataManager.GetEquipCharManager().gon(thisTheme.THEME);

		// 계정 레벨에 따른 잠금여부
		bool isThemeLocked = MainDataManager.GetStageManager().gie("THEME", thisTheme.THEME_SEQ);

		// Alpha and sprite are reset first, so a tile that earlier got the _Disable sprite looks
		// normal again when its state changes.
		themeSprite.alpha = 1.0f;
		themeSprite.spriteName = thisTheme.SPRITE_NAME;

		if(!isThemeLocked){
			ContentOpenInfo userLevel = MainDataManager.GetStageManager().gif("THEME", thisTheme.THEME_SEQ);
			lockedTheme.SetActive(true);
			LockedDescLabel.text = GameCore.Localizer.Translate("계정LV _LEVEL_").Replace("_LEVEL_", userLevel.LEVEL.ToString());
		}
		else{
			lockedTheme.SetActive(false);
			
			if(userTheme != null){
				// The new icon shows only when the user's recorded STAGE equals FIRST_STAGE. With
				// no record, the layer keeps whatever state it had before.
				NewIconLayer.SetActive(thisTheme.FIRST_STAGE == userTheme.STAGE);
			}

			// theme sprite setting
			if(userTheme == null){
				themeSprite.spriteName = thisTheme.SPRITE_NAME + "_Disable";
			}
		}
	}

	public void enterTheme(){
		// 계정 레벨에 따른 잠금여부
		bool isThemeLocked = MainDataManager.GetStageManager().gie("THEME", thisTheme.THEME_SEQ);

		if(!isThemeLocked){

			ContentOpenInfo userLevel = MainDataManager.GetStageManager().gif("THEME", thisTheme.THEME_SEQ);

			if(userLevel.CHECK_TYPE == "STAGE"){
				StageInfo sdata = MainDataManager.GetQuestManager().git(userLevel.LEVEL - 1);
				if(sdata != null){
					MainViewController.ToastAlert(GameCore.Localizer.Translate("스테이지 [_STAGE_NAME_] 클리어 후 입장 가능합니다.").Replace("_STAGE_NAME_", sdata.STAGE_NAME));
				}
			}
			else{
				MainViewController.ToastAlert(GameCore.Localizer.Translate("계정LV _LEVEL_이상 입장 가능합니다.").Replace("_LEVEL_", userLevel.LEVEL.ToString()));
			}

			return;
		}
		
		// select theme
		TempData.setString("THEME", thisTheme.THEME, false);
		MainDataManager.GetQuestManager().B(thisTheme);
		MainDataManager.instance.isAdventureStage(true);

		// goto adventure
		RR.B("Camera/02_01_Adventure").SendMessage("showStageList");
	}

	/// <summary>
	/// Does the second half of enterTheme without the gie check or the TempData write, and ignores
	/// its VLB argument.
	/// </summary>
	public void _enterTheme(VLB ret){
		MainDataManager.GetQuestManager().B(thisTheme);
		MainDataManager.instance.isAdventureStage(true);
		
		// goto adventure
		RR.B("Camera/02_01_Adventure").SendMessage("showStageList");
	}
}
