/*
 * Drives one base camp slot in a list. The slot shows a thumbnail (with a "_Disable" variant when
 * unowned), its title, a level line, a new mark, a locked layer naming the theme, and a plus
 * button that buys a camp point. setBaseCampInfo sets up the slot from the caller.
 * updateBaseCampInfo swaps in new data, keeps the previous one, and opens the detail view when the
 * slot or its level changed. On ListChanged, only the slot matching the user's current camp is
 * updated, but every slot refreshes its plus button. A USER_SEQ of 0 means unowned, and
 * checkThemeClear can mark such a camp owned locally once its theme is cleared.
 */
using UnityEngine;
using System;
using GameCore;
public class BaseCampInfoController : MonoBehaviour {

	public UISprite baseCampThumbSprite;
	public UILabel baseCampLevelLabel;
	public UILabel baseTitleLabel;
	public UILabel lockedBaseTitleLabel;
	public GameObject levelLayer;
	public GameObject markLayer;

	public UILabel lockedLabel;
	public GameObject NormalLayer;
	public GameObject LockedLayer;
	public GameObject PlusButton;
	public UILabel PlusCostLabel;
	public GameObject LevelUPEffect;
	/// <summary>
	/// Set by setBaseCampInfo and dereferenced by nearly every method here, including the
	/// ListChanged handler, so setBaseCampInfo must run first.
	/// </summary>
	private A.UserBaseCamp userBaseCamp = null;
	/// <summary>
	/// Previous value kept by updateBaseCampInfo and exposed through getBeforeUserBaseCamp.
	/// </summary>
	private A.UserBaseCamp beforeUserBaseCamp = null;
	private A.LMB	campInfo;

	/// <summary>
	/// Last level seen by updateBaseCampInfo; setBaseCampInfo does not update it, so the first
	/// update compares against 1. For example, a first update at level 3 differs and opens the
	/// detail view.
	/// </summary>
	private long base_camp_level = 1;

	void OnEnable()
	{
	}

	void Start()
	{
		MainDataManager.GetUnionSkillManager().AddListener( 
		                                                  A.BaseCampManager.BaseCampEvent.ListChanged, 
		                                                  base.gameObject, 
		                                                  new A.BaseCampManager.BaseCampEventHandler( loadBaseCampInfo ) );

	}

	private void loadBaseCampInfo()
	{
		A.UserBaseCamp ucb = MainDataManager.GetUnionSkillManager().GetMyBaseCamp();

		if( userBaseCamp.USER_BASE_CAMP_SEQ == ucb.USER_BASE_CAMP_SEQ )
		{
			this.updateBaseCampInfo( ucb );
		}

		this.setLevelupBtn ();
	}

	void Update ()
	{
		
	}
	
	public void setBaseCampInfo( A.UserBaseCamp userBaseCamp )
	{
		if( userBaseCamp == null )
		{
			return;
		}

		this.userBaseCamp	=	userBaseCamp;

		// The theme check runs before the thumbnail, level and alpha are computed, so a camp just
		// unlocked shows as owned.
		if (userBaseCamp.USER_SEQ == 0) {
			this.checkThemeClear();
		}

		this.campInfo		=   MainDataManager.GetBaseCampDataMng().GetBaseCampVO( userBaseCamp.BASE_CAMP_IDX );
		
		if( this.campInfo != null )
		{
			setThumbnail( this.campInfo );

			setTitle( this.campInfo );
		}
		
		// setLevel runs after campInfo is assigned because its label text uses campInfo.NAME.
		this.setLevel();

		this.setMark ();

		this.setAlpha ();
	}
	
	public void levelUpCost(BaseCampDGBLevelUpCostMasterData cost)
	{
	}

	public void updateBaseCampInfo(A.UserBaseCamp updateUserBaseCamp)
	{
		// The old data must be saved before overwriting so the slot-change test below can compare
		// sequences.
		this.beforeUserBaseCamp = this.userBaseCamp;
		this.userBaseCamp   = updateUserBaseCamp;

		if (userBaseCamp.USER_SEQ == 0) {
			this.checkThemeClear();
		}

		this.updateLevel();

		this.setMark ();

		this.setAlpha ();
		// Opens the detail view when a different camp now fills the slot or the level differs from
		// the last one seen. base_camp_level is then updated for the next comparison.
		if(this.beforeUserBaseCamp.USER_BASE_CAMP_SEQ != this.userBaseCamp.USER_BASE_CAMP_SEQ
		   || this.base_camp_level != userBaseCamp.LEVEL)
		{
			this.showBaseCampInfo2();
		}
		this.base_camp_level = userBaseCamp.LEVEL;
	}

	private void checkThemeClear()
	{
		// When the stage record for this camp index is cleared, the camp object itself is changed
		// to belong to the current user with STATUS "ENABLE".
		A.StageClearInfo userTheme = MainDataManager.GetEquipCharManager().gon(userBaseCamp.BASE_CAMP_IDX);
		if(userTheme != null)
		{
			if(userTheme.IS_CLEAR)
			{
				userBaseCamp.USER_SEQ = MainDataManager.getUserData().USER_SEQ;
				userBaseCamp.STATUS   = "ENABLE";
			}
		}
	}

	public A.UserBaseCamp getBeforeUserBaseCamp()
	{
		return this.beforeUserBaseCamp;
	}

	public A.UserBaseCamp getUserBaseCamp()
	{
		return this.userBaseCamp;
	}

	private void setAlpha()
	{
		// Unowned camps (USER_SEQ zero or negative) get a title dimmed to one third opacity.
		if( this.userBaseCamp.USER_SEQ <= 0 )
		{
			this.baseTitleLabel.alpha = 1.0f / 3.0f;
		} else {
			this.baseTitleLabel.alpha = 1;
		}
	}

	private void setThumbnail( A.LMB campInfo )
	{
		if( this.baseCampThumbSprite != null )
		{
			this.baseCampThumbSprite.spriteName = campInfo.THUMB_SPRITE_NAME + ( this.userBaseCamp.USER_SEQ > 0 ? "" : "_Disable");
		}
	}
	
	private void setLevel()
	{
		if (this.userBaseCamp.USER_SEQ == 0) {
			this.levelLayer.SetActive (false);
			return;
		} else {
			this.levelLayer.SetActive(true);
		}
		
		if( this.baseCampLevelLabel != null )
		{
			// Builds text such as "LV5 [FFFFFF]Forest[-]"; in NGUI markup [FFFFFF] turns the name
			// white and [-] restores the previous color.
			this.baseCampLevelLabel.text = "LV" + this.userBaseCamp.LEVEL + " [FFFFFF]" + this.campInfo.NAME + "[-]";
		}
	}
	/**
	 * setLevel과 중복 처리 
	 */
	private void updateLevel()
	{
		if (this.userBaseCamp.USER_SEQ == 0) {
			this.levelLayer.SetActive (false);
			return;
		} else {
			this.levelLayer.SetActive(true);
		}
		
		if( this.baseCampLevelLabel != null )
		{
			this.baseCampLevelLabel.text = "LV" + this.userBaseCamp.LEVEL + " [FFFFFF]" + this.campInfo.NAME + "[-]";
		}
		// The only difference from setLevel is this button check after the label update.
		this.checkLvUpBtn ();
	}

	private void checkLvUpBtn()
	{
		if (this.campInfo != null) {
			if(this.userBaseCamp.LEVEL == this.campInfo.MAX_LEVEL)
				this.setLevelupBtn();
		}
		
	}

	private void setTitle( A.LMB campInfo )
	{
		if( this.baseTitleLabel != null )
		{
			this.baseTitleLabel.text = campInfo.NAME;
			this.lockedBaseTitleLabel.text = campInfo.NAME;
		}
	}

	private void setMark()
	{
		// The normal layer is the default. The locked layer replaces it only for an unowned camp
		// that has a lockedLabel.
		this.LockedLayer.SetActive (false);
		this.NormalLayer.SetActive (true);

		if (this.userBaseCamp == null) {
			return;
		}
		
		if( this.markLayer != null )
		{
			this.setSafeActive( this.markLayer, this.userBaseCamp.IS_NEW );
			
			this.setLevelupBtn();

			if( this.userBaseCamp.USER_SEQ == 0 )
			{

				if(this.lockedLabel != null)
				{

					A.ThemeInfo themeInfo = MainDataManager.GetQuestManager().C(userBaseCamp.BASE_CAMP_IDX);

					// The label's current text is translated and _THEME_ is replaced with the
					// theme title returned by C for this camp index.
					this.lockedLabel.text = Localizer.Translate( this.lockedLabel.text ).Replace( "_THEME_", themeInfo.TITLE );
					this.LockedLayer.SetActive(true);
					this.NormalLayer.SetActive (false);
				}
			}
		}
	}

	private void setLevelupBtn()
	{

		if (this.PlusCostLabel != null) {
				// "n0" adds group separators and no decimals, so 12500 shows as "12,500" in an
				// English culture.
				this.PlusCostLabel.text = this.userBaseCamp.ADD_POINT_COST.ToString( "n0" );
		}

		A.UserInfo userData = MainDataManager.getUserData().getUserInfo();
		
		// The button hides when the camp is unowned, at or above its own MAX_LEVEL, or at or above
		// the user's MAX_CAMP_POINT. Example: MAX_LEVEL 10, MAX_CAMP_POINT 6 and level 6 hide it.
		if( this.userBaseCamp.USER_SEQ == 0 ||  ( campInfo != null && userBaseCamp.LEVEL >= campInfo.MAX_LEVEL ) || (campInfo != null && userBaseCamp.LEVEL >= userData.MAX_CAMP_POINT ) )
		{
			this.setSafeActive( this.PlusButton, false );
		}
		else
		{
			this.setSafeActive( this.PlusButton, true );
		}
	
	}

	private void setSafeActive( GameObject target, bool flag )
	{
		if( target == null )
		{
			return;
		}
		target.SetActive( flag );
	}

	public string fillZero( string icon )
	{
		string iconTmp = "0000" + icon;
		return iconTmp.Substring( iconTmp.Length - 3 );
	}

	public void showBaseCampInfo()
	{		
		// Waits 0.1 s through TimeoutHelper, then finds the detail controller by its scene path
		// and hands it this camp.
		TimeoutHelper.ExecWithTimeout(this, () => {

			GameObject.Find("13_BaseCamp/Main").GetComponent<BasecampDetailController>().setBasecamp(this.userBaseCamp);
			
		}, 0.1f);
	}

	public void showBaseCampInfo2()
	{
		
		TimeoutHelper.ExecWithTimeout(this, () => {
			
			GameObject.Find("13_BaseCamp/Main").GetComponent<BasecampDetailController>().setBasecamp2(this.userBaseCamp);
			
		}, 0.1f);
	}

	// the slot's point reset button (its prefab is not in the project): BaseCampManager.ResetBaseCampPoint, which nothing called
	public void resetCampPoint()
	{
		MainDataManager.GetUnionSkillManager().ResetBaseCampPoint( this.userBaseCamp.USER_BASE_CAMP_SEQ );
	}

	public void changeBaseCamp()
	{

		MainDataManager.GetUnionSkillManager().SetDefaultBaseCamp( this.userBaseCamp );
	}
	
	private void closePop()
	{
		this.gameObject.SetActive ( false );
	}

	public void addCampPoint()
	{
		A.UserInfo userData = MainDataManager.getUserData().getUserInfo();
		
		// Only proceeds while the user's MAX_CAMP_POINT is above the camp level. If A.JR.B returns
		// false for the cost, a toast with A.JR.B("GOLD") is shown and no request is sent.
		if( userData.MAX_CAMP_POINT > userBaseCamp.LEVEL )
		{
			if (!A.JR.B ("GOLD", userBaseCamp.ADD_POINT_COST)) {
				MainViewController.ToastAlert ( A.JR.B("GOLD") );
				return;
			}
			
			// Hiding the button first blocks repeat taps. The callback's updateBaseCampInfo
			// reaches setMark, and then setLevelupBtn when markLayer is set, which shows it again
			// when allowed.
			this.setSafeActive( this.PlusButton, false );
			
			MainDataManager.GetUnionSkillManager().AddBaseCampPoint( this.userBaseCamp, ( _ucb ) => 
			                                                  {
				
				// The level-up effect is parented to the level label, then placed at local offset
				// (1, 1, -100) with unit scale.
				GameObject effObj = ( GameObject )Instantiate( LevelUPEffect );
				effObj.transform.parent = baseCampLevelLabel.gameObject.transform;
				effObj.transform.localPosition = new Vector3( 1, 1, -100 );
				effObj.transform.localScale    = new Vector3( 1, 1, 1 );
				
				this.updateBaseCampInfo( _ucb );
			});
		}
		

	}
}
