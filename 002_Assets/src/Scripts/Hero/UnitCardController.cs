/*
 * Fills one card's sprites, labels and layers from either an owned UnitInfo (setUnit) or a
 * not-owned hero record (setHero), and later filter, naming and info methods read the unit when
 * present and otherwise fall back to the hero. The cached STATUS_AT and order_idx let updateUnit
 * and setName redraw or rename without losing state. Optional widgets are null-checked, but the
 * head sprite, the main labels, RankSlider, TeamCheckLayer and SkillPointLayer are used unchecked.
 * The parameterless select and show methods forward the stored unit or its UNIT_SEQ to other scene
 * objects by SendMessage.
 */
using UnityEngine;
using A;
using GameCore;

public class UnitCardController : MonoBehaviour {

	public UISprite HeroHeadSprite = null;
	public UISprite JobTypeSprite = null;
	
	public UISprite BGSprite;
	public UISprite FrameSprite;
	
	public UILabel JobNameLabel = null;
	public UILabel BuildUpLabel = null;
	public UILabel UnitLevelLabel = null;
	public UILabel HeroNameLabel = null;
	public UILabel HeroNameLabel2 = null;
	
	public UISlider RankSlider = null;
	
	public GameObject OwnedLayer;
	public GameObject NotOwnedLayer;
	public GameObject TeamCheckLayer;
	public GameObject SkillPointLayer;
	public GameObject SelectedCheckLayer;
	public GameObject JobChangeLayer;
	
	public GameObject NewIconLayer;
	public GameObject NoGrowLayer;
	public GameObject BuildUpLayer;
	public GameObject TrainingInfoLayer;
	public GameObject TrainingDisableLayer;
	
	public EquipSlotController Equip1Controller;
	public EquipSlotController Equip2Controller;
	public EquipSlotController Equip3Controller;
	public EquipSlotController Equip4Controller;
	public AccEquipMiniSlotController Equip5Controller;
	public EquipSlotController Equip6Controller;
	
	public delegate void _eventHandler(MemberSlotController msc);
	private _eventHandler eh;

	private UnitInfo unit = null;
	private A.KNB hero = null;
	/// <summary>
	/// Last index given to setName(int); setUnit, setHero and updateUnit reuse it so a redraw keeps
	/// the card's name, and it is -1 until first set.
	/// </summary>
	int order_idx = -1;

	/// <summary>
	/// STATUS_AT of the unit last drawn by setUnit; updateUnit compares it to decide between a full
	/// redraw and a plain reference swap.
	/// </summary>
	string status_at = string.Empty;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{	
		
	}
	
	/// <summary>
	/// The unit may still be null here, so the called methods guard against it.
	/// </summary>
	void OnEnable()
	{
		setEnableNewIcon ();
		if(BGSprite != null)
			BGSprite.SetLinkVisibleAll(this.transform);
	}

	/// <summary>
	/// Hiding the card marks the unit as seen: IS_NEW becomes "N" and the icon is hidden, but only
	/// when both the icon layer and a unit exist.
	/// </summary>
	void OnDisable()
	{
		if(NewIconLayer != null)
		{
			if(unit != null)
			{
				unit.IS_NEW = "N";
				NewIconLayer.SetActive (false);
			}
		}
	}
	
	/// <summary>
	/// Expects a non-null unit; the final calls read this.unit, so it is stored first.
	/// </summary>
	public void setUnit(UnitInfo unit)
	{
		this.unit = unit;
		status_at = unit.STATUS_AT;

		HeroHeadSprite.spriteName = unit.SPRITE_NAME;

		if(FrameSprite != null)
			FrameSprite.spriteName = unit.HERO.H;

		KR.B (JobTypeSprite, unit.JOB_TYPE);

		if(NoGrowLayer != null)
			NoGrowLayer.SetActive (unit.HERO_TYPE != "GROW");

		JobNameLabel.text = unit.JOB_NAME + " ";
		HeroNameLabel.text = unit.HERO_NAME;

		// When BUILDUP_PT is zero or less only the layer is hidden, so the label keeps whatever
		// text it had.
		if(unit.BUILDUP_PT > 0)
		{
			if(BuildUpLayer != null)
				BuildUpLayer.SetActive(true);

			BuildUpLabel.text = "+" + unit.BUILDUP_PT;
		}
		else
		{
			if(BuildUpLayer != null)
				BuildUpLayer.SetActive(false);

		}
			
		UnitLevelLabel.text = "LV" + unit.LEVEL;
		
		SR.B(RankSlider, unit);
		// Rank is scaled by 7 into the slider's range, e.g. rank 7 gives 1.0 and rank 3 about
		// 0.43.
		RankSlider.sliderValue = unit.RANK / 7f;

		if(OwnedLayer != null)
			OwnedLayer.SetActive(true);
		
		if(NotOwnedLayer != null)
			NotOwnedLayer.SetActive(false);
		
		TeamCheckLayer.SetActive(unit.ATTACK_TEAM == 1);

		setEquips();

		setName(order_idx);
		setSkillPointLayer ();
		setJobChangeCheck ();
		setNewIcon ();
		setTrainingIcon ();
	}

	/// <summary>
	/// A training record found by UNIT_SEQ shows the info layer and hides the disable layer; with
	/// none it is the reverse.
	/// </summary>
	public void setTrainingIcon()
	{
		if (TrainingInfoLayer != null)
		{
			UserTraining mpb = MainDataManager.instance.getTrainingData(unit.UNIT_SEQ);
			TrainingInfoLayer.SetActive(mpb != null);
			
			if(TrainingDisableLayer != null)
				TrainingDisableLayer.SetActive(mpb == null);
		}
	}

	public UnitInfo getUnit()
	{
		return unit;
	}

	void setNewIcon()
	{
		if (NewIconLayer == null)
			return;

		if (unit != null)
			NewIconLayer.SetActive (unit.DOABLE);
	}

	/// <summary>
	/// Equip slots are redrawn only for units with EQUIP_ADDABLE whose HERO_TYPE is not "GROW".
	/// </summary>
	void setEnableNewIcon()
	{
		setNewIcon ();

		if (unit != null)
		{
			if (unit.EQUIP_ADDABLE)
			{
				if(unit.HERO_TYPE != "GROW")
					setEquips ();
			}
		}
	}

	void setSkillPointLayer()
	{
		SkillPointLayer.SetActive (false);
		SkillPointLayer.SetActive(unit.ADDABLE_SKILL_PT());
	}

	// 완전히 새 유닛으로 바뀌었을때 호출되는 메소드
	public void updateUnit(UnitInfo update_unit)
	{
		// With an unchanged STATUS_AT only the reference is swapped, and just the team check and
		// name are refreshed; every other widget keeps its old values.
		if (unit == null)
			setUnit(update_unit);
		else
		{
			if(status_at != update_unit.STATUS_AT)
				setUnit(update_unit);
			else
				unit = update_unit;

			TeamCheckLayer.SetActive(unit.ATTACK_TEAM == 1);
			setName(order_idx);
		}

	}

	/// <summary>
	/// The parameter is not used; slots and icon are drawn from the stored unit.
	/// </summary>
	public void setUnitEquipUpdate(UnitInfo unit)
	{
		setEquips ();
		setNewIcon ();
	}
	
	/// <summary>
	/// Leaves unit untouched, so if a unit was set earlier, setName and the filters still read the
	/// unit instead of this hero.
	/// </summary>
	public void setHero(A.KNB hero)
	{
		this.hero = hero;
		
		HeroHeadSprite.spriteName = hero.HeroSpriteName;

		KR.B (JobTypeSprite, hero.JobType);

		JobNameLabel.text = hero.JobName;
		UnitLevelLabel.text = "0";
		HeroNameLabel.text = hero.HERO_NAME;
		
		if(HeroNameLabel2 != null)
			HeroNameLabel2.text = hero.HERO_NAME;
		
		RankSlider.sliderValue = hero.RANK / 7f;
		OwnedLayer.SetActive(false);
		
		if(NotOwnedLayer != null)
			NotOwnedLayer.SetActive(true);

		setName (order_idx);
	}
	
	public void setName(int idx)
	{
		order_idx = idx;
		
		// Uses the hero only when no unit is set, so one of the two must be assigned before this
		// runs.
		this.gameObject.name = unit == null ? hero.B(idx) : unit.CARD_NAME(idx);
	}
	
	/// <summary>
	/// A job_type of 0 means no filter and always shows the card.
	/// </summary>
	public void setDpJobtype(int job_type)
	{
		if(job_type == 0)
			this.gameObject.SetActive(true);
		else
		{
			if(unit != null)
				this.gameObject.SetActive(job_type == unit.JOB_TYPE);
			else
				this.gameObject.SetActive(job_type == hero.JobType);
		}
	}

	/// <summary>
	/// A rare of -1 means no filter and always shows the card.
	/// </summary>
	public void setDpHeroRare(int rare)
	{
		if(rare == -1)
			this.gameObject.SetActive(true);
		else
		{
			if(unit != null)
				this.gameObject.SetActive(rare == unit.HERO.RARE);
			else
				this.gameObject.SetActive(rare == hero.RARE);
		}
	}

	/// <summary>
	/// Each argument can be disabled on its own, e.g. rare -1 with job_type 2 shows only cards
	/// whose job type is 2, whatever their rarity.
	/// </summary>
	public void setHeroRareNType(int rare, int job_type)
	{
		if(rare == -1 && job_type == 0)
		{
			this.gameObject.SetActive(true);
			return;
		}
			
		if (unit != null)
			this.gameObject.SetActive ((rare == -1 || rare == unit.HERO.RARE) && (job_type == 0 || job_type == unit.JOB_TYPE));
		else
			this.gameObject.SetActive((rare == -1 || rare == hero.RARE) && (job_type == 0 || job_type == hero.JobType));
	}

	public void setJobChangeCheck()
	{
		if (JobChangeLayer == null)
			return;
		
		JobChangeLayer.SetActive (KR.B (unit));
	}

	/// <summary>
	/// Each slot receives the whole unit; slot 5 is an accessory slot and uses its own setter.
	/// </summary>
	void setEquips()
	{
		if (Equip1Controller != null)
			Equip1Controller.setUserItem(unit);
		
		if (Equip2Controller != null)
			Equip2Controller.setUserItem(unit);
		
		if (Equip3Controller != null)
			Equip3Controller.setUserItem(unit);
		
		if (Equip4Controller != null)
			Equip4Controller.setUserItem(unit);
		
		if (Equip5Controller != null)
			Equip5Controller.setUserAccessory(unit);
		
		if (Equip6Controller != null)
			Equip6Controller.setUserItem(unit);
	}

	public void setNoneAnim()
	{
	}
	
	public void setUnitInfo()
	{
	}
	
	public void setMaxRanker()
	{
	}
	
	public void setJobChangeMark()
	{
	}
	
	public void clear()
	{
	}

	/// <summary>
	/// Unlike setName(int), this leaves order_idx unchanged, so a later setUnit or updateUnit
	/// renames the card by index again.
	/// </summary>
	public void setName(string name)
	{
		this.gameObject.name = name;
	}

	/// <summary>
	/// Picks the message by ownership and, for owned units, by whether HERO_TYPE is "GROW".
	/// </summary>
	void showHeroInfo()
	{	
		if (unit == null)
			GameObject.Find("04_Team").SendMessage ("showNotOwnHeroInfo", hero);	
		else
		{
			if(unit.HERO_TYPE == "GROW")
				GameObject.Find("04_Team").SendMessage ("showGrowInfo", unit);
			else
				GameObject.Find("04_Team").SendMessage ("showOwnHeroInfo", unit);
		}
	}

	/// <summary>
	/// A unit in training is rejected with a toast and not sent as a rank-up source.
	/// </summary>
	void selectRankupSrc()
	{	
		UserTraining mpb = MainDataManager.instance.getTrainingData(unit.UNIT_SEQ);
		if (mpb != null)
		{
			MainViewController.ToastAlert(Localizer.Translate("훈련 중인 영웅은 진화 재료로 사용할 수 없습니다."));
			return;
		} 

		RR.B("06_CompoundRankUpLayer").SendMessage ("selectSrc", unit.UNIT_SEQ);
	}

	public void selectCheck(bool selected)
	{	
		SelectedCheckLayer.SetActive (selected);
	}

	/// <summary>
	/// Sends the unit without the training check that selectBuildupSrc2 performs.
	/// </summary>
	void selectBuildupSrc()
	{	
		RR.B("Popup_Hero/05_BuildUpLayer").SendMessage ("selectSrc", unit.UNIT_SEQ);
	}

	void selectBuildupSrc2()
	{	
		UserTraining mpb = MainDataManager.instance.getTrainingData(unit.UNIT_SEQ);
		if (mpb != null)
		{
			MainViewController.ToastAlert(Localizer.Translate("훈련 중인 영웅은 강화 재료로 사용할 수 없습니다."));
			return;
		}

		RR.B("Popup_Hero/05_BuildUpLayer").SendMessage ("selectSrc", unit.UNIT_SEQ);
	}

	void setTrainingSlot()
	{	
		// Relies on the receiver sitting exactly four levels above this card in the hierarchy.
		this.gameObject.transform.parent.parent.parent.parent.gameObject.SendMessage ("setTrainingSlot", unit);
	}
	
	void selectAptSrc()
	{
		this.gameObject.transform.parent.parent.parent.parent.gameObject.SendMessage ("selectHero", unit);
	}

	// 목록이 카드를 만들고 유닛을 넣기 전에 켠다 (그 뒤에 drawload 가 setUnit 으로 그린다)
	public bool DrawStart = false;
}
