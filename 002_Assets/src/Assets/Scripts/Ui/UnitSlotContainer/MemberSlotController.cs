/*
 * Shows one team member slot and keeps it in step with the UnitInfo it holds. Callers hand in a
 * unit with setUnit, which drops any built character and flags a rebuild, and usually call
 * setUnitInfo to fill the labels, sprites and layers. Every Update, checkPosition builds the
 * character on the flagged frame, and while a unit is held it polls about every 0.3 seconds,
 * comparing against a private snapshot so only changed parts are redrawn. The character lives
 * under the GameObject in n, which is destroyed on disable and rebuilt after the next enable.
 * Clicks reach the single handler registered with addEventHandler.
 */
using UnityEngine;
using A;
using Util;

public class MemberSlotController : MonoBehaviour
{
	/// <summary>
	/// Position text read by getMyUnit; it is only set through setPositionLabel, and only when
	/// positionLabel is assigned.
	/// </summary>
	private string positionIndex = string.Empty;

	public UISprite HeroHeadSprite;
	public UISprite HeroRareSprite;
	public UILabel positionLabel;
	public UILabel jobLabel;
	public UILabel levelLabel;
	public UILabel nameLabel;
	public GameObject unitLayer;
	public GameObject rank;
	public GameObject info;
	public GameObject jobIcon;
	public UILabel ExpPercent;
	public UISlider ExpSlider;
	public GameObject attackTeamChk;
	public UITexture userImage;
    public UILabel helperNameLabel;
    public UISprite helperUnitHeadSprite;

    public UILabel compoundPtLabel;
    public GameObject CompoundPtLayer;
    
	public GameObject MaxRankerLayer;
	public GameObject FavoriteIconLayer;
	public GameObject detailInfoBtnLayer;
	public GameObject newIconLayer;
	public GameObject levelMaxLayer;
	public GameObject jobChangeLayer;
	public GameObject awakenLayer;
	
	public UnitInfo myUnit;
    HL unitObject;
    private _eventHandler eh = null;
   
    /// <summary>
    /// When false, DataUpdateCheck returns at once, so the slot stops following later changes to
    /// myUnit.
    /// </summary>
    public bool checkUpdate = true;
    /// <summary>
    /// Passed to SR.B when the character is built; setNoneAnim clears it, which only affects
    /// characters built afterwards.
    /// </summary>
    private bool aniUnit = true;
    /// <summary>
    /// Time of the last data poll; Start and each poll reset it.
    /// </summary>
    private float t;
   
    /// <summary>
    /// Set by OnEnable and setUnit and consumed by the next checkPosition, which then builds the
    /// character.
    /// </summary>
    private bool makeUnitStart;
   
    /// <summary>
    /// Root object created for the character; null means nothing is built, which is how makeUnit
    /// decides whether to build.
    /// </summary>
    private GameObject n;
    /// <summary>
    /// Snapshot of the watched fields of myUnit from the last poll, copied from myUnit on the first
    /// poll, so that first poll finds no change.
    /// </summary>
    private UnitInfo bUnit;
    /// <summary>
    /// Accessory sequence last seen; 0 stands for no accessory, matching what DataUpdateCheck
    /// computes when ACCESSORY is null.
    /// </summary>
    private long b_user_accessory_seq;

    public SlotController sc;

	void Start()
    {
        t = Time.time;
    }

    /// <summary>
    /// OnDisable destroyed the character, so a rebuild is flagged for the next Update.
    /// </summary>
    void OnEnable () 
	{
        makeUnitStart = true;
    }

    void OnDisable ()
    {
        delUnit();
    }

    void Update()
    {
        checkPosition();
    }

    void checkPosition()
    {
        // While the character root is active and unitObject is set, each frame has roughly a
        // one-in-a-thousand chance (Random.value between 0.001 and 0.002) of starting
        // unitAnimation.
        if (n != null)
        {
        if (n.activeSelf && unitObject != null)
        {
            if ((int)(Random.value * 1000) == 1)
            {    
                    unitAnimation();
            }
        }
       }

         // The flag is cleared before makeUnit, so one request builds at most once; makeUnit also
         // skips when n already exists.
         if(makeUnitStart)
        {
            makeUnitStart = false;
            
            makeUnit();
        }

         if (myUnit != null)
         {
             // Throttles polling: at 60 frames per second DataUpdateCheck runs roughly every 19th
             // frame, once more than 0.3 s has passed since t.
             if (Time.time - t > 0.3)
             {
                 t = Time.time;
                 DataUpdateCheck();
             }
         }
    }

    /// <summary>
    /// Each block copies the new value into the snapshot before redrawing, so a change is acted on
    /// once; a job or accessory change destroys the character and rebuilds it at once. Requires
    /// myUnit to be non-null, which checkPosition ensures.
    /// </summary>
    private void DataUpdateCheck()
    {
        if (!checkUpdate)
            return;

        if (bUnit == null)
        {
            bUnit = new UnitInfo();
            bUnit.ATTACK_TEAM = myUnit.ATTACK_TEAM;
            bUnit.LEVEL = myUnit.LEVEL;
            bUnit.JOB_IDX = myUnit.JOB_IDX;
            bUnit.FAVORITE_YN = myUnit.FAVORITE_YN;
            bUnit.BUILDUP_PT = myUnit.BUILDUP_PT;
        }

        if (bUnit.ATTACK_TEAM != myUnit.ATTACK_TEAM)
        {
            bUnit.ATTACK_TEAM = myUnit.ATTACK_TEAM;
            setAttackTeamCheck();
        }

        if (bUnit.BUILDUP_PT != myUnit.BUILDUP_PT)
        {
            bUnit.BUILDUP_PT = myUnit.BUILDUP_PT;
            setCompoundInfo();
        }

        if (bUnit.LEVEL != myUnit.LEVEL)
        {
            bUnit.LEVEL = myUnit.LEVEL;
            setLevel(myUnit.LEVEL, false);
        }

        if (bUnit.JOB_IDX != myUnit.JOB_IDX)
        {
            bUnit.JOB_IDX = myUnit.JOB_IDX;
            Destroy(n);
            n = null;
            unitObject = null;
            
           makeUnit();

		   setJobChangeMark();
			
        }

        if (bUnit.FAVORITE_YN != myUnit.FAVORITE_YN)
        {
            bUnit.FAVORITE_YN = myUnit.FAVORITE_YN;
            setFavoriteCheck();
        }

        // A missing accessory counts as sequence 0, so removing, adding or swapping an accessory
        // all trigger a rebuild.
        long n_user_accessory_seq = 0;
        if (myUnit.ACCESSORY != null)
        {
            n_user_accessory_seq = myUnit.ACCESSORY.USER_ACCESSORY_SEQ;
        }
        if (b_user_accessory_seq != n_user_accessory_seq )
        {
            b_user_accessory_seq = n_user_accessory_seq;
            Destroy(n);
            n = null;
            unitObject = null;

            makeUnit();
        }

    }

    /// <summary>
    /// The result of C is ignored; whichever value is passed, unitIdle follows one second later.
    /// </summary>
    void unitAnimation()
    {
        if (unitObject == null)
            return;	 

        if (unitObject.aad == BUB.C)
        {
            bool sm = unitObject.C(FUB.E, 1f);
        }
        else
        {
            bool sm = unitObject.C(FUB.D, 1f);
        }
        
        GameExtensions.InvokeDelayed(this, unitIdle, 1f);
    }

    /// <summary>
    /// Runs one second after unitAnimation and returns if the character was dropped in between, for
    /// example by a rebuild or OnDisable.
    /// </summary>
    void unitIdle()
    {
        if (unitObject == null)
            return;

        bool sm = unitObject.C(FUB.B, 1f);
    }
	
    /// <summary>
    /// Records the new unit's accessory sequence so the next poll does not treat it as a change,
    /// destroys the current character and flags a rebuild. With null, as clear passes, nothing is
    /// rebuilt because makeUnit needs a unit.
    /// </summary>
    public void setUnit(UnitInfo unit)
    {
        myUnit = unit;
        if (myUnit != null && myUnit.ACCESSORY != null)
        {
            b_user_accessory_seq = myUnit.ACCESSORY.USER_ACCESSORY_SEQ;
        }
        else
        {
            b_user_accessory_seq = 0;
        }
        Destroy(n);
        n = null;
        unitObject = null;
        
        makeUnitStart = true;	
    }

    /// <summary>
    /// Requires a unit already held, since it reads the old level first. The experience value adds
    /// the levels gained to the fraction: from level 4 to 6 with EXP_PERC 50 it is 0.5 + 2 = 2.5,
    /// so the label gets 250 and the slider 2.5.
    /// </summary>
    public void setUnitUpdated(UnitInfo unit)
    {
        int prevLevel = myUnit.LEVEL;
        myUnit = unit;
        setLevel(myUnit.LEVEL, true);
        setExpPercent(myUnit.EXP_PERC / 100f + (myUnit.LEVEL - prevLevel) , true);
        setExpPercentSlide(myUnit.EXP_PERC / 100f + (myUnit.LEVEL - prevLevel), true);

        setCompoundInfo();
        setJobChangeMark();
    }

    public void setNoneAnim()
    {
        aniUnit = false;
    }

	public void setNewIcon(bool isNew)
	{
		if (newIconLayer != null)
        {
			newIconLayer.SetActive(isNew);
		}
	}
	
    /// <summary>
    /// The character is destroyed but not rebuilt here; it returns on a later Update only if
    /// makeUnitStart is set, as setUnit and OnEnable do, or a poll sees a job or accessory change.
    /// </summary>
    public void setUnitInfo()
    {
        Destroy(n);
        n = null;
        unitObject = null;

        setActivate();
        UnitInfo unit = myUnit;

        if (unit != null)
        {
            setJob();
            setUnitName();
            setLevel(unit.LEVEL, false);
            setRankValue();
            setJobIcon();
            setExpPercent(myUnit.EXP_PERC / 100f, false);
            setExpPercentSlide(myUnit.EXP_PERC / 100f, false);

            setAttackTeamCheck();
            setFavoriteCheck();

            setCompoundInfo();

			setMaxRanker();
			setJobChangeMark();
			setLevelMax();
        }
        else if(awakenLayer != null)
        {
           // With no unit only the awaken layer is hidden here; setActivate has already switched
           // off the unit, rank and info layers.
           awakenLayer.SetActive(false);
        }
        // Runs for empty slots too, so the detail button follows the last setUnitInfoBtn value.
        setInfoBtnLayer();
    }
	
	/// <summary>
	/// Needs a held unit when levelMaxLayer is assigned; the layer is shown exactly when the battle
	/// manager's B returns true for HERO_IDX.
	/// </summary>
	public void setLevelMax()
    {
        if (levelMaxLayer != null)
        {
			int hero_idx = myUnit.HERO_IDX;
			if( MainDataManager.GetBattleManager().B(hero_idx) )
            {
				levelMaxLayer.SetActive(true);
            }
            else
            {
				levelMaxLayer.SetActive(false);	
            }
        }
    }

    /// <summary>
    /// Needs a held unit when the layer is assigned; shown only when RANK equals the battle
    /// manager's B().
    /// </summary>
    public void setMaxRanker()
    {
        if (MaxRankerLayer == null)
            return;

        if (myUnit.RANK == MainDataManager.GetBattleManager().B())
        {
            MaxRankerLayer.SetActive(true);
        }
        else
        {
            MaxRankerLayer.SetActive(false);
        }
    }

    public void setJobChangeMark()
    {
        if (jobChangeLayer == null)
            return;

        jobChangeLayer.SetActive(KR.B(myUnit));
    }
    /// <summary>
    /// setUnit(null) must come first so setUnitInfo sees no unit and switches the layers off.
    /// </summary>
    public void clear()
    {
        setUnit(null);
        setUnitInfo();
        setPositionLabel(string.Empty);
    }



    public void setPositionLabel(string positionIndex)
    {
        if (positionLabel == null)
            return;

        // Stored even when null or empty, in which case the label is hidden.
        this.positionIndex = positionIndex;

        if (string.IsNullOrEmpty(positionIndex))
        {
            positionLabel.gameObject.SetActive(false);
        }
        else
        {
            positionLabel.gameObject.SetActive(true);
            positionLabel.text = positionIndex;
        }
    }

    public void setName(string name)
    {
        this.gameObject.name = name;
    }

    public void setUserImage(string url)
    {
        FQ.B(userImage, url, true);
    }

    public void setHelperName(string name)
    {
        if (helperNameLabel != null)
        {
            helperNameLabel.text = name;
        }
    }

    /// <summary>
    /// Needs a held unit when helperUnitHeadSprite is assigned.
    /// </summary>
    public void setUnitHead()
    {
        if (helperUnitHeadSprite != null)
        {
            helperUnitHeadSprite.spriteName = myUnit.SPRITE_NAME;
        }
    }

    public void setButtonInfo(Transform parent, bool chk)
    {
        setButtonInfo(parent, chk, null);
    }

	/// <summary>
	/// Expects a UICheckbox on this GameObject; the two-argument overload passes null, which clears
	/// any earlier sc.
	/// </summary>
	public void setButtonInfo(Transform parent, bool chk, SlotController sc)
    {
        UICheckbox checkbox = this.gameObject.GetComponent<UICheckbox>();
        checkbox.startsChecked = chk;
        checkbox.isChecked = chk;

        this.sc = sc;
    }

    public void setJobReposition()
    {
    }
    public void setJob()
    {
        if (jobLabel == null||myUnit==null )
            return;

        jobLabel.text = myUnit.JOB_NAME;
    }

    public void setUnitName()
    {
        if (nameLabel == null || myUnit == null)
            return;

        nameLabel.text = myUnit.HERO_NAME;
    }

    /// <summary>
    /// With a NumberSpinner on the label the value is animated or set at once; without one the text
    /// is written directly and ani has no effect.
    /// </summary>
    public void setLevel(int level, bool ani)
    {
        if (levelLabel == null || myUnit == null)
            return;

		NumberSpinner ns = levelLabel.GetComponent<NumberSpinner>();
        if (ns != null)
        {
            if (ani)
            {
                ns.BeInterpolatedTo(level);
            }
            else
            {
                ns.SetValueNow(level);
            }
        }
        else
        {
            levelLabel.text = level + "";
        }
    }

    public void setEnableSlot(bool enable)
    {
        if (unitLayer != null)
            unitLayer.SetActive(enable);

        if (rank != null)
            rank.SetActive(enable);

        if (info != null)
            info.SetActive(enable);
    }

    public void activationObject(GameObject go, bool activeValue)
    {
        if (go != null)
        	go.SetActive(activeValue);
    }

    public void setActivate()
    {
        if (myUnit == null)
        {
            setEnableSlot(false);
        }
        else
        {
            setEnableSlot(true);
        }
    }

    public void setUnitInfoBtn(bool infoBtn)
    {
        this.infoBtn = infoBtn;
        setInfoBtnLayer();
    }

    void setInfoBtnLayer()
    {
        if (detailInfoBtnLayer != null)
        {
            detailInfoBtnLayer.SetActive(infoBtn); 
        }
    }

    /// <summary>
    /// Builds only when nothing is built yet and a unit is held, so repeated calls do not stack
    /// characters.
    /// </summary>
    public void makeUnit()
    {
        if (n == null)
        {
            if (myUnit != null)
            {
                setUnitCharacter();
            }
        }
    }
    
    /// <summary>
    /// Creates a fresh root on every call, so it is reached through makeUnit, which checks that n
    /// is empty. The head sprite and frame colour are set whether or not unitLayer exists.
    /// </summary>
    public void setUnitCharacter()
    {
        n = new GameObject();
        if (unitLayer != null)
        {
            HL obj = SR.B(myUnit, unitLayer, true, n, aniUnit);
        }


        if (HeroHeadSprite != null)
        {
            HeroHeadSprite.spriteName = myUnit.SPRITE_NAME;
        }

        if (HeroRareSprite != null)
        {
            HeroRareSprite.color = myUnit.FRAME_COLOR;
        }
    }

    /// <summary>
    /// A local x scale of -1 mirrors the unit layer horizontally.
    /// </summary>
    public void setDefenceUnit()
    {
        if( unitLayer != null)
            unitLayer.gameObject.transform.localScale = new Vector3(-1, 1, 1);
    }

    /// <summary>
    /// unitObject is dropped along with the root, so a pending unitIdle finds null and returns.
    /// </summary>
    public void delUnit()
    {
        if (n == null)
            return;

        unitObject = null;
        Destroy(n);
        n = null;
    }

    public void setUnitVisible(bool v)
    {
        if(n!=null)
            n.SetActive(v);
    }

    /// <summary>
    /// perc is a fraction: 0.5 becomes 50, shown as the spinner value or as the text 50%; values
    /// above 1, as setUnitUpdated passes, give more than 100.
    /// </summary>
    public void setExpPercent(float perc, bool ani)
    {
        if (ExpPercent == null||myUnit==null)
            return;

		NumberSpinner ns = ExpPercent.GetComponent<NumberSpinner>();
        if (ns != null)
        {
            if (ani)
            {
                ns.BeInterpolatedTo((int)(perc * 100));
            }
            else
            {
                ns.SetValueNow((int)(perc * 100));
            }
        }
        else
        {
            ExpPercent.text = (int)(perc * 100) + "%";
        }
    }

    public void setExpPercentSlide(float perc, bool ani)
    {
        if (ExpPercent == null || myUnit == null)
            return;

        if (ani)
        {
            ExpSlider.GetComponent<SliderFade>().oneIsZero = true;
            ExpSlider.GetComponent<SliderFade>().B(perc);
        }
        else
        {
            ExpSlider.GetComponent<SliderFade>().oneIsZero = true;
            ExpSlider.GetComponent<SliderFade>().C(perc);
        }

    }

    void setRankValue()
    {
        if (rank == null || myUnit == null)
            return;

        // Rank is scaled against 7, so rank 7 fills the bar and rank 3 gives about 0.43.
        rank.GetComponent<UISlider>().sliderValue = ((float)myUnit.RANK) / 7f;

		SR.B(rank.GetComponent<UISlider>(), myUnit);		
    }

    void setJobIcon()
    {
        if (jobIcon == null || myUnit == null)
            return;

        int job_type = myUnit.JOB_TYPE;

        UISprite ui = (UISprite)jobIcon.GetComponent<UISprite>();

        KR.B(ui, job_type);
    }

    /// <summary>
    /// Only ATTACK_TEAM 1 shows the mark; any other value hides it. Needs a held unit when the mark
    /// is assigned.
    /// </summary>
    public void setAttackTeamCheck()
    {
        if (attackTeamChk == null)
            return;

        if (myUnit.ATTACK_TEAM == 1)
        {
            attackTeamChk.SetActive(true);
        }
        else
        {
            attackTeamChk.SetActive(false);
        }

    }

    /// <summary>
    /// FAVORITE_YN must be non-null here, and only an exact "Y" shows the icon.
    /// </summary>
    public void setFavoriteCheck()
    {
        if (FavoriteIconLayer == null)
            return;

        FavoriteIconLayer.SetActive(myUnit.FAVORITE_YN.Equals("Y"));
    }

    /// <summary>
    /// For an empty slot this returns a new UnitInfo carrying only POSITION parsed from
    /// positionIndex, e.g. "3" gives 3, so positionIndex has to hold an integer string then.
    /// </summary>
    public UnitInfo getMyUnit()
    {
        if (myUnit != null)
            return myUnit;

        return new UnitInfo { POSITION = System.Convert.ToInt32(positionIndex) };
    }

    public void OnActivate()
    {
    }

    /// <summary>
    /// Forwards to selectMember only when this object has a UICheckbox.
    /// </summary>
    public void click()
    {
        UICheckbox checkbox = this.gameObject.GetComponent<UICheckbox>();
        if (checkbox != null)
        {
            selectMember();
        }
    }

    public void selectMember()
    {
        if (eh != null)
            eh(this);
    }

    /// <summary>
    /// Needs a held unit. For JOB_TYPE 10 the battle manager's D gets 0 instead of UNIT_SEQ.
    /// </summary>
    public void pressMember()
    {
		
        GameLog.Print("$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$$");
        GameLog.Print(myUnit);
        GameLog.Print("PRESS MEMBER! " + myUnit.UNIT_SEQ);
        GameLog.Print("myUnit.JOB_TYPE : " + myUnit.JOB_TYPE);
        if (myUnit.JOB_TYPE==10)
        {
            MainDataManager.GetBattleManager().D(0);
        }
        else
        {
            MainDataManager.GetBattleManager().D(myUnit.UNIT_SEQ);
        }
    }

    /// <summary>
    /// Replaces any earlier handler; only one is kept.
    /// </summary>
    public void addEventHandler(_eventHandler eventHandler)
    {
        eh = eventHandler;
    }

    public void showDetail()
    {
        MainDataManager.GetBattleManager().E(myUnit.UNIT_SEQ);
    }

	/// <summary>
	/// Calls the handler without the null check selectMember makes, so addEventHandler must have
	/// run first.
	/// </summary>
	public void showUnitInfo()
	{
		eh(this);
	}
	
    public delegate void _eventHandler(MemberSlotController msc);

    /// <summary>
    /// Starts false, keeping the detail button hidden until setUnitInfoBtn(true).
    /// </summary>
    bool infoBtn = false;

    /// <summary>
    /// Needs a held unit and compoundPtLabel when the layer is assigned. A BUILDUP_PT of 3 shows
    /// +3; zero or less hides the layer.
    /// </summary>
    public void setCompoundInfo()
    {
        if (CompoundPtLayer == null)
            return;

        if (myUnit.BUILDUP_PT > 0)
        {
            compoundPtLabel.text = "+" + myUnit.BUILDUP_PT;
            CompoundPtLayer.SetActive(true);
        }
        else
        {
            CompoundPtLayer.SetActive(false);
        }
    }
}
