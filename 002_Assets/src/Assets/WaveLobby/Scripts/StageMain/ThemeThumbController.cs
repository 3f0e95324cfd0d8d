/*
 * Shows a theme's thumbnail, its "index / count" label and prev/next buttons. Start caches the
 * theme count. Navigation resolves THEME plus or minus one; selectTheme saves the choice under
 * "THEME", passes it to the quest manager and sends showStageList to the adventure camera object.
 */
using UnityEngine;

using System.Collections.Generic;
using A;

public class ThemeThumbController : MonoBehaviour {

	public UILabel StageIndexLabel;
	public UISprite ThemeThumbSprite;
	public GameObject PrevBtnLayer;
	public GameObject NextBtnLayer;

	private int max_theme;

	private ThemeInfo theme;

	void Start() {

		List<ThemeInfo> themeList = MainDataManager.GetQuestManager().B();
		max_theme = themeList.Count;
	}

	public void setTheme (ThemeInfo theme) {
		this.theme = theme;

		ThemeThumbSprite.spriteName = theme.SPRITE_NAME;
		// Themes 2 and 1001 are shifted 20 units left; all others are centered horizontally.
		if( theme.THEME == 2 || theme.THEME == 1001 ) {
			ThemeThumbSprite.transform.localPosition = new Vector3( -20f, -10f, 0f );
		} else {
			ThemeThumbSprite.transform.localPosition = new Vector3( 0f, -10f, 0f );
		}
		ThemeThumbSprite.transform.localScale = new Vector3( 250f, 250f, 1f );
		// ELITE themes show their PRE_THEME number; an ELITE theme with PRE_THEME 3 among 10
		// themes reads "3 / 10".
		StageIndexLabel.text = ((theme.THEME_TYPE == "ELITE")==true ? theme.PRE_THEME : theme.THEME)  + " / " + max_theme;


		//	next
		int next_theme = this.theme.THEME + 1;

		ThemeInfo nextTheme = MainDataManager.GetQuestManager().C( next_theme );
		
		//	prev
		int prev_theme = this.theme.THEME - 1;

		ThemeInfo prevTheme = MainDataManager.GetQuestManager().C( prev_theme );

		// A button hides when its neighbour number resolves to null, so a gap in theme numbers
		// stops navigation in that direction.
		if( prevTheme == null ) {
			PrevBtnLayer.SetActive(false);
		} else {
			PrevBtnLayer.SetActive(true);
		}
		if( nextTheme == null ) {
			NextBtnLayer.SetActive(false);
		} else {
			NextBtnLayer.SetActive(true);
		}


	}

	public void selectTheme( ThemeInfo t ) {
		GameCore.PlayerPrefsUtil.SetInt("THEME", t.THEME, false);

		MainDataManager.GetQuestManager().B(t);
		MainDataManager.GetQuestManager().C(t.THEME_TYPE == "STAGE");
		// The stage list is rebuilt by message only after the new theme has been stored.
		RR.B("Camera/02_01_Adventure").SendMessage("showStageList");
	}

	public void NextTheme() {

		int next_theme = theme.THEME + 1;
		
		ThemeInfo nextTheme = MainDataManager.GetQuestManager().C( next_theme );
		if( nextTheme != null ) {
			selectTheme(nextTheme);
		}
	}

	public void PrevTheme() {

		int prev_theme = theme.THEME - 1;
		
		ThemeInfo prevTheme = MainDataManager.GetQuestManager().C( prev_theme );
		if( prevTheme != null ) {
			selectTheme(prevTheme);
		}
	}


}
