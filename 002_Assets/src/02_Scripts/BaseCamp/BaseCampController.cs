/*
 * Shows the player's current base camp (level, thumbnail, background, title and description) and a
 * countdown for the user's shield. Both base camp events route to the same refresh, and OnEnable
 * also refreshes, so the panel follows server-side changes. The shield is checked once in Start.
 * If it is still running, Update polls checkShield every frame. checkShield shows the layers,
 * writes the remaining time, and clears the flag once the shield ends or its data is gone.
 */
using UnityEngine;
using System;

public class BaseCampController : MonoBehaviour
{
	public UISprite baseCampThumbSprite;
	public UILabel baseCampLevelLabel;
	public UISprite backgroundSprite;
	public UILabel baseTitleLabel;
	public UILabel descriptionLabel;
	public GameObject shieldLayer	 ;
	public GameObject popupShieldLayer ;
	public UILabel	  popupShieldRemainLabel;

	/// <summary>
	/// Filled by setBaseCampInfo; setLevel, setThumbnail and setDescription read it, so they must
	/// run after that assignment.
	/// </summary>
	private A.UserBaseCamp userBaseCamp = null;
	/// <summary>
	/// Set only by setShield and cleared by checkShield; while true, Update recomputes the shield
	/// countdown every frame.
	/// </summary>
	private bool	shieldCheck = false;


	void Start()
	{
		MainDataManager.GetUnionSkillManager().AddListener( 
		                                                  A.BaseCampManager.BaseCampEvent.BaseCampUpdated, 
		                                                  base.gameObject, 
		                                                  new A.BaseCampManager.BaseCampEventHandler( loadBaseCampInfo ) );
		
		MainDataManager.GetUnionSkillManager().AddListener( 
		                                                  A.BaseCampManager.BaseCampEvent.MyBaseCampChanged,
		                                                  base.gameObject,
		                                                  new A.BaseCampManager.BaseCampEventHandler( loadBaseCampInfo ) );
		

		// setShield runs only here, so per-frame polling starts only if a shield is running when
		// Start executes.
		setShield();
	}

	void OnEnable()
	{
		// On first activation OnEnable runs before Start, so the panel is filled before the event
		// listeners exist.
		setBaseCampInfo();
	}
	
	void Update()
	{
		if( shieldCheck )
		{

			checkShield();
		}
	}
	
	void loadBaseCampInfo()
	{
		setBaseCampInfo();
	}
	
	
	private void setBaseCampInfo()
	{
		userBaseCamp = MainDataManager.GetUnionSkillManager().GetMyBaseCamp();
		// Level needs only userBaseCamp, so it updates even when the camp index has no data entry
		// below.
		setLevel();
		
		A.LMB campInfo = MainDataManager.GetBaseCampDataMng().GetBaseCampVO( userBaseCamp.BASE_CAMP_IDX );
		// An unknown camp index leaves the previous thumbnail, background, title and description
		// on screen.
		if( campInfo != null )
		{
			setThumbnail( campInfo );
			setBackground( campInfo );
			setTitle( campInfo );
			setDescription( campInfo );
		}
		
	}

	
	private void setShield()
	{
		// Reset first so a missing layer, missing shield data or an expired shield all leave
		// polling off.
		shieldCheck = false;

		if( shieldLayer == null )
		{
			return;
		}


		A.UserInfo info = MainDataManager.getUserData().getUserInfo();
		
		if( !string.IsNullOrEmpty( info.SHIELD_END_AT ) )
		{
			System.DateTime endAt 		  = System.DateTime.Parse( info.SHIELD_END_AT);

			System.DateTime serverTime	  = System.DateTime.Parse( info.CURRENT_AT );

			System.DateTime realTime = System.DateTime.Now;
			

			// Remaining time is the server-side gap (end minus server time at fetch) minus local
			// time elapsed since that fetch. Example: end 12:00 and server 11:00 give 1 h; 10
			// local minutes later sp is 50 min. Clock offset between device and server cancels
			// out.
			TimeSpan sp = endAt - serverTime - ( realTime - info.CLIENT_CURRENT_AT );
			// Exactly zero remaining still counts as active.
			if( sp.TotalSeconds >= 0 )
			{
				shieldCheck = true;
			}
		}

	}

	private void checkShield()
	{

		A.UserInfo info = MainDataManager.getUserData().getUserInfo();
		
		if( !string.IsNullOrEmpty( info.SHIELD_END_AT ) )
		{		
			
			System.DateTime endAt 		  = System.DateTime.Parse( info.SHIELD_END_AT);

			System.DateTime serverTime	  = System.DateTime.Parse( info.CURRENT_AT );
			
			System.DateTime realTime	  = System.DateTime.Now;
			
			
			// Same formula as setShield, recomputed each frame so the label counts down.
			TimeSpan sp = endAt - serverTime - ( realTime - info.CLIENT_CURRENT_AT );
			if( sp.TotalSeconds  >= 0 )
			{
				this.shieldLayer.SetActive ( true );
				
				if( popupShieldLayer != null  )
				{
					this.popupShieldLayer.SetActive ( true );
					// Days fold into the hour field: 1 day 2 h 5 m 9 s becomes "26:05:09".
					this.popupShieldRemainLabel.text = form (sp.Days * 24 + sp.Hours ) + ":" + form ( sp.Minutes ) + ":" + form ( sp.Seconds ) ; 
				}
			}
			else
			{
				this.shieldLayer.SetActive ( false );

				if( popupShieldLayer != null  )
					this.popupShieldLayer.SetActive ( false );

				// Clearing the flag stops Update from polling; the layers stay hidden.
				shieldCheck = false;
			}
			    		
		}
		else
		{// shield Info 없음.
			this.shieldLayer.SetActive ( false );
			if( popupShieldLayer != null  )
				this.popupShieldLayer.SetActive ( false );
			shieldCheck = false;
		}
	}

	/// <summary>
	/// Pads to at least two digits: 5 gives "05", 12 gives "12", and 125 keeps all three digits.
	/// </summary>
	public string form(int f)
	{
		if (f < 10) {
			return "0" + f;
		}
		return f+"";
	}

	private void setThumbnail( A.LMB campInfo )
	{
		if( this.baseCampThumbSprite != null )
		{
			this.baseCampThumbSprite.spriteName = "Basecamp_" + campInfo.THUMB_SPRITE_NAME;

			if( userBaseCamp.IS_ENABLE )
				this.baseCampThumbSprite.color = A.LMB.ENABLE_COLOR;
			else
				this.baseCampThumbSprite.color = A.LMB.CURRENT_COLOR;
		}
	}
	
	private void setLevel()
	{
		if( this.baseCampLevelLabel != null )
		{
			this.baseCampLevelLabel.text = userBaseCamp.LEVEL.ToString();
		}
	}

	private void setBackground( A.LMB campInfo )
	{
		if( this.backgroundSprite != null )
		{
			this.backgroundSprite.spriteName = campInfo.SPRITE_NAME;
		}
	}

	private void setTitle( A.LMB campInfo )
	{
		if( this.baseTitleLabel != null )
		{
			this.baseTitleLabel.text = campInfo.NAME;

			Transform parent = this.baseTitleLabel.transform.parent;
			// Walks up at most five ancestors from the label's parent. The first Table found is
			// told to reposition, so the layout adapts to the new title width. The walk stops at
			// the scene root.
			for( int i = 0; i < 5; i++ )
			{
				Table table = parent.GetComponent<Table>();
				if( table != null )
				{
					table.repositionNow = true;
					break;
				}

				parent = parent.parent;
				if( parent == null )
				{
					break;
				}
			}
		}
	}

	private void setDescription( A.LMB campInfo )
	{
		if( this.descriptionLabel != null )
		{
			this.descriptionLabel.text = campInfo.B( userBaseCamp.LEVEL );
		}
	}

	/// <summary>
	/// Prepends four zeros and keeps the last three characters: "7" gives "007", "1234" gives
	/// "234", and an empty string gives "000".
	/// </summary>
	public string fillZero( string icon )
	{
		string iconTmp = "0000" + icon;
		return iconTmp.Substring( iconTmp.Length - 3 );
	}
}
