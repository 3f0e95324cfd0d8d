/*
 * Drives a hero detail popup: it shows one unit's name, rank, power, job, level and build-up
 * progress, model, equipment, skills and stats, and lets the player spend skill points, manage
 * team membership and exchange the unit. setUnit is the central refresh; most actions end by
 * fetching the latest copy from MainDataManager by UNIT_SEQ and calling it again. Skill levels can
 * be raised in two ways: addSkillPoint changes levels locally and defers the server call to
 * doSkillLevelUp, while the add...Pt methods send one request at a time through levelUp, guarded
 * by the loading flag. Any pending local skill changes are sent when the popup is disabled, and
 * before the reset or team dialogs open.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameCore;
using CardTrainingInfo = A.UserTraining;
using UnitResult = A.EssenceResult;
using ResultInfo = A.VLB;
using UnitObject = A.HL;

public class UnitInfoController : MonoBehaviour
{
	public Table Table_Name;
	public UILabel HeroNameLabel;
	public GameObject UnitLayer;
	public UISprite BGSprite;
	public UISprite RareMark;
	public UISlider RankSlider;
	
	public GameObject UnitInfoLayer;
	public UISprite BGRare;
	
	public GameObject PowerObject;
	public UILabel PowerLabel;
	
	public GameObject TrainingLayer;
	public GameObject ApointLayer;
	
	public Table Table_Job;
	public UISprite JobIconSprite;
	public UILabel JobNameLabel;
	public UILabel HeroLevelLabel;
	public UILabel HeroLevelExpLabel;
	public UISlider HeroLevelExpSlider;
	public GameObject BuildUpObject;
	public UILabel BuildUpPtLabel;
	public UILabel BuildUpExpLabel;
	public UISlider BuildUpExpSlider;
	public GameObject EffectLayer;
	public GameObject EquipmentLayer;
	public EquipSlotController Equip1Controller;
	public EquipSlotController Equip2Controller;
	public EquipSlotController Equip3Controller;
	public EquipSlotController Equip4Controller;
	public AccEquipSlotController Equip5Controller;
	public EquipSlotController Equip6Controller;
	
	// 특성 포인트 아이템
	public UnitSkillInfoController TalentInfoController;
	
	// 액티브 스킬 아이템
	public UnitSkillInfoController ActiveSkillInfoController;
	
	// 패시브 스킬 1 아이템
	public UnitSkillInfoController PassiveSkill_1_InfoController;
	// 패시브 스킬 2 아이템
	public UnitSkillInfoController PassiveSkill_2_InfoController;
	// 패시브 스킬 3 아이템
	public UnitSkillInfoController PassiveSkill_3_InfoController;
	// 패시브 스킬 4 아이템
	public UnitSkillInfoController PassiveSkill_4_InfoController;
	
	/// <summary>
	/// Shows the unit's LEFT_SKILL_POINT; calculateSkillPoint rewrites it after every skill
	/// refresh.
	/// </summary>
	public UILabel SkillPointLabel;
	
	public GameObject InfoBoxLayer;
	public GameObject SkillInfoLayer;
	public GameObject StatInfoLayer;
	public StatInfoController statInfoController;
	
	public GameObject BuildUpLayer;
	public GameObject CompoundRankUpLayer;
	public GameObject LevelUpLayer;
	public GameObject SkillResetLayer;
	public GameObject JobChangeLayer;
	public GameObject UnitEquipInfoLayer;
	public GameObject LevelUpEffectPrefab;
	public GameObject CloseButton;
	
	public UICheckbox SkillTabCheckbox;
	
	public HeroInfoTabController TabCtrl;
	public NewHeroInfoTabController LayerController;
	
	public EquipLayerController EquipLayerCtrl;
	public GameObject JobChangeEnableLayer;
	public GameObject JobChangeBtnLayer;
	
	// Team button 추가
	public GameObject TeamButtonLayer;
	public GameObject UnTeamButtonLayer;
	
	public GameObject TeamSetLayer;
	
	public GameObject EquipEffectPrefab;
	
	// ==================================================================
	
	private UnitInfo unit;
	
	/// <summary>
	/// The unit whose model was last built in UnitLayer; drawUnitLayer compares against it to skip
	/// a rebuild, and clearing it to null forces the next draw.
	/// </summary>
	private UnitInfo DrawedUnit;
	
	/// <summary>
	/// Model object returned when the unit is drawn; unitAnimation and unitIdle do nothing while it
	/// is null.
	/// </summary>
	private UnitObject unitObject;
	
	/// <summary>
	/// Skill item under which the next level-up effect is spawned; it is reset to null once the
	/// effect is placed.
	/// </summary>
	private GameObject levelUpEffParent;
	
	// 클로즈 시점에 스킬 포인트 업데이트 플래그
	private bool skillPointChanged = false;
	
	/// <summary>
	/// The listener is registered with this gameObject as owner, so every TEAM_CHANGED notice runs
	/// reloadTeam.
	/// </summary>
	void Start()
	{
		// 팀 정보가 변경 된 경우 갱신
		MainDataManager.instance.addListener(MainDataManager.Notice.TEAM_CHANGED, gameObject, reloadTeam);
	}
	
	/// <summary>
	/// On the first open unit is still null and nothing is drawn until setUnitFromCard runs; when
	/// the popup is reopened, the stored unit is fetched again by UNIT_SEQ so the display reflects
	/// changes made while it was hidden.
	/// </summary>
	void OnEnable()
	{
		EffectLayer.SetActive(false);
		
		if ( unit != null )
		{
			UnitInfo tmpUnit = MainDataManager.instance.getUnitBySeq ( unit.UNIT_SEQ );
			setUnit( tmpUnit );
		}
			
		// Clears the request guard so that a levelUp reply which never arrived does not block
		// further skill requests.
		loading = false;
	}
	
	/// <summary>
	/// Entry point for showing a new unit: draws it, then resets the popup to the info layer and
	/// the first tab.
	/// </summary>
	private void setUnitFromCard ( UnitInfo unit )
	{
		setUnit( unit );
		initLayer();
	}
	
	void OnDisable()
	{
		// Forgetting the drawn unit makes the next drawUnitLayer rebuild the model, even when the
		// same unit is shown again.
		DrawedUnit = null;
		A.SR.B(UnitLayer);
		statInfoController.set_is_reposition(true);
		
		// Local skill increments made by addSkillPoint are sent to the server only here, in
		// resetSkill or in addTeam.
		if ( skillPointChanged )
			doSkillLevelUp();
	}
	
	private void initLayer()
	{
		setInfoLayer(true);
		
		if ( TabCtrl != null )
			TabCtrl.initTab();
		
		if ( LayerController != null )
			LayerController.initTab();
	}
	
	// 유닛 정보용 레이어 UI
	private void setInfoLayer(bool is_info )
	{
		// In info mode the skill tab is selected and the power and equipment sections are shown;
		// training and exchange layers depend on the unit's state.
		if ( is_info )
		{
			showSkillLayer();
			SkillTabCheckbox.isChecked = true;
			
			PowerObject.SetActive(true);
			
			EquipmentLayer.SetActive(true);
			
			// The training layer is visible only while the unit has an active training record.
			if ( TrainingLayer != null )
			{
				CardTrainingInfo tmpTrainingInfo = MainDataManager.instance.getCardTrainingInfoByUnitSeq(unit.UNIT_SEQ);
				
				TrainingLayer.SetActive( tmpTrainingInfo != null );
			}
			
			if ( ApointLayer != null )
			{
				CardTrainingInfo tmpTrainingInfo = MainDataManager.instance.getCardTrainingInfoByUnitSeq(unit.UNIT_SEQ);
				
				// Exchange is offered only when all three hold: RANK of 3 or more, ATTACK_TEAM not
				// 1, and no training record; for example, a rank 3 unit outside the team and not
				// training shows it, while a rank 2 unit does not.
				ApointLayer.SetActive( unit.RANK >= 3 && unit.ATTACK_TEAM != 1 && tmpTrainingInfo == null );
			}
		}
		else
		{
			PowerObject.SetActive(false);
			
			EquipmentLayer.SetActive(false);
			
			if ( TrainingLayer != null )
				TrainingLayer.SetActive( false );
			
			if ( ApointLayer != null )
				ApointLayer.SetActive( false );
		}
		
		// The equipment picker starts hidden in both modes and is opened separately through
		// setUserItem or setUserAccessory.
		EquipLayerCtrl.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Default refresh, which also rebuilds the model when the unit's identity changed.
	/// </summary>
	private void setUnit( UnitInfo unit )
	{
		setUnit( unit, true );
	}
	
	/// <summary>
	/// Refreshes every section from the unit; redraw is false only in reloadUnitWithAni, which
	/// keeps the current model so its animation can play.
	/// </summary>
	private void setUnit( UnitInfo unit, bool redraw )
	{
		// 최신 정보로 세팅
		MainDataManager.instance.checkUnitInfo ( unit.UNIT_SEQ );
		
		// The stored field takes the manager's copy after checkUnitInfo, while the header below
		// reads the passed-in object.
		this.unit = MainDataManager.instance.getUnitBySeq ( unit.UNIT_SEQ );
		
		// Only HERO_TYPE "HERO" picks a rarity background from RARE; any other type gets the
		// BGRare_0 sprite.
		if ( unit.HERO.HERO_TYPE == "HERO" )
			BGRare.spriteName = "BGRare_"+unit.HERO.RARE;
		else
			BGRare.spriteName = "BGRare_0";
		
		A.SR.B ( BGSprite, unit );
		
		HeroNameLabel.text = unit.HERO_NAME;
		
		A.SR.B ( RankSlider, unit );
		// Rank fills the slider out of 6, so RANK 3 gives 0.5 and RANK 6 gives a full bar.
		RankSlider.sliderValue = (float)unit.RANK/6;
		
		PowerLabel.text = unit.POWER.ToString();
		
		A.KR.B( JobIconSprite, unit.JOB_TYPE);
		
		JobNameLabel.text = unit.JOB_NAME;
		
		// Level and build-up are read from this.unit, the manager's copy.
		setTeamButton();
		
		setLevelInfo(this.unit);
		
		setBuildupInfo(this.unit);
		
		// When redraw is true, drawUnitLayer still skips the rebuild if hero, sequence and job are
		// unchanged.
		if ( redraw )
			drawUnitLayer();
		
		setItems();

		setSkills();

		setStats();

		// Clearing the flag means any increment made by skillLevelUp before this call is no longer
		// sent by doSkillLevelUp.
		skillPointChanged = false;

		if ( TabCtrl != null )
			TabCtrl.setTabStatus(unit);
		
		if ( LayerController != null )
			LayerController.setTabStatus(unit);

		if ( Table_Name != null )
			Table_Name.repositionNow = true;

		if ( Table_Job != null )
			Table_Job.repositionNow = true;
		
		// The two job-change layers are always toggled opposite to each other, chosen by the
		// boolean A.KR.B returns for the unit.
		if ( A.KR.B( unit ) )
		{
			if ( JobChangeEnableLayer != null )
				JobChangeEnableLayer.SetActive( true );
			
			if ( JobChangeBtnLayer != null )
				JobChangeBtnLayer.SetActive( false );
		}
		else
		{
			if ( JobChangeEnableLayer != null )
				JobChangeEnableLayer.SetActive( false );
			
			if ( JobChangeBtnLayer != null )
				JobChangeBtnLayer.SetActive( true );
		}
	}
	
	/// <summary>
	/// Exactly one of the two buttons is active: the remove button when ATTACK_TEAM equals 1, the
	/// add button otherwise.
	/// </summary>
	private void setTeamButton()
	{
		TeamButtonLayer.SetActive ( unit.ATTACK_TEAM != 1 );
		UnTeamButtonLayer.SetActive( unit.ATTACK_TEAM == 1 );
	}
	
	private void setLevelInfo ( UnitInfo unit )
	{
		HeroLevelLabel.text = unit.LEVEL.ToString();
		
		// At or above HERO_LV_MAX the bar is forced full; otherwise EXP_PERC is a percentage, so
		// 45 shows "45%" and a slider value of 0.45.
		if ( unit.LEVEL >= unit.HERO_LV_MAX )
		{
			HeroLevelExpLabel.text = "100%";
			HeroLevelExpSlider.sliderValue = 1f;
		}
		else
		{
			HeroLevelExpLabel.text = unit.EXP_PERC + "%";
			HeroLevelExpSlider.sliderValue = unit.EXP_PERC/100f;
		}
	}
	
	private void setBuildupInfo ( UnitInfo unit )
	{
		BuildUpPtLabel.text	= "+" + unit.BUILDUP_PT;

		// A BUILDUP_PT of exactly 5 shows a full bar; otherwise BUILDUP_EXP_PERC is shown as a
		// percentage, so 30 gives 0.3.
		if ( unit.BUILDUP_PT == 5 )
		{
			BuildUpExpLabel.text = "100%";
			BuildUpExpSlider.sliderValue = 1f;
		}
		else
		{
			BuildUpExpLabel.text = unit.BUILDUP_EXP_PERC + "%";
			BuildUpExpSlider.sliderValue = unit.BUILDUP_EXP_PERC/100f;
		}
	}
	
	/// <summary>
	/// Rebuilds the model in UnitLayer only when the unit's identity changed; any exception is
	/// logged by message only and the popup keeps working.
	/// </summary>
	private void drawUnitLayer()
	{
		try
		{
			// A skill or level change keeps hero, sequence and job, so the model is kept; a job
			// change alters JOB_IDX and forces a rebuild.
			if ( DrawedUnit != null &&
				DrawedUnit.HERO_IDX == unit.HERO_IDX &&
				DrawedUnit.UNIT_SEQ == unit.UNIT_SEQ &&
				DrawedUnit.JOB_IDX == unit.JOB_IDX )
			{
				return;
			}
			
			// The unit is recorded before the build, so a build that throws is not retried for the
			// same unit until DrawedUnit is cleared.
			DrawedUnit = unit;
			
			A.SR.B(UnitLayer);
			
			GameObject tmpCounter = new GameObject();
			
			unitObject = A.SR.B( unit, UnitLayer, true, tmpCounter, true );
		}
		catch ( Exception e )
		{
			Debug.LogError ( e.Message );
		}
		
	}
	
	/// <summary>
	/// Slot 5 is the accessory slot and uses setUserAccessory; slots 1 to 4 and 6 use setUserItem.
	/// </summary>
	private void setItems()
	{
		Equip1Controller.setUserItem ( unit );
		Equip2Controller.setUserItem ( unit );
		Equip3Controller.setUserItem ( unit );
		Equip4Controller.setUserItem ( unit );
		Equip5Controller.setUserAccessory ( unit );
		Equip6Controller.setUserItem ( unit );
	}
	
	/// <summary>
	/// Talent, active skill and the four passive slots, numbered 1 to 4, are each bound to the
	/// unit, followed by the point label.
	/// </summary>
	private void setSkills()
	{
		this.TalentInfoController.setTalent ( unit );
		
		ActiveSkillInfoController.setActiveSkill ( unit );
		
		PassiveSkill_1_InfoController.setSkill ( unit, 1 );
		PassiveSkill_2_InfoController.setSkill ( unit, 2 );
		PassiveSkill_3_InfoController.setSkill ( unit, 3 );
		PassiveSkill_4_InfoController.setSkill ( unit, 4 );
		
		calculateSkillPoint();
	}
	
	private void setStats()
	{
		statInfoController.setUnit(unit);
	}
	
	/// <summary>
	/// Public so skill items can refresh the remaining-point label after changes made elsewhere.
	/// </summary>
	public void calculateSkillPoint()
	{
		SkillPointLabel.text = unit.LEFT_SKILL_POINT.ToString();
	}
	
	// ==================================================================================================
	
	public void addSkillPoint(string type)
	{
		// Only the six type strings handled by the switches below are accepted; any other logs an
		// error and changes nothing.
		if ( type != "TALENT" && type != "ACTIVE" && type != "PASSIVE1" && type != "PASSIVE2" && type != "PASSIVE3" && type != "PASSIVE4" )
		{
			Debug.LogError("Wrong Skill Type");
			
			return;
		}
		
		// Checks run in order: training, remaining points, max level, then gold, and each failure
		// shows a toast and returns before any level changes.
		CardTrainingInfo tmpTrainingInfo = MainDataManager.instance.getCardTrainingInfoByUnitSeq(unit.UNIT_SEQ);
		
		if ( tmpTrainingInfo != null )
		{
			MainViewController.ToastAlert(Localizer.Translate("훈련 중에는 이용할 수 없습니다."));
			return;
		}
		
		if ( unit.LEFT_SKILL_POINT < 1 )
		{
			MainViewController.ToastAlert(Localizer.Translate("레벨 업 포인트가 부족합니다."));
			return;
		}
		
		// is_max is true when the chosen skill's level has reached or passed its max; for example,
		// TALENT_LV 5 with TALENT_MAX_LV 5 blocks the increase.
		bool is_max = false;
		
		switch(type)
		{
			case "TALENT" :
			{
				is_max = unit.TALENT_LV >= unit.TALENT_MAX_LV;
			}
			break;
			
			case "ACTIVE" :
			{
				is_max = unit.ACTIVE_SKILL_LV >= unit.ACTIVE_SKILL_MAX_LV;
			}
			break;
			
			case "PASSIVE1" :
			{
				is_max = unit.PASSIVE_SKILL_1_LV >= unit.PASSIVE_SKILL_1_MAX_LV;
			}
			break;
			
			case "PASSIVE2" :
			{
				is_max = unit.PASSIVE_SKILL_2_LV >= unit.PASSIVE_SKILL_2_MAX_LV;
			}
			break;
			
			case "PASSIVE3" :
			{
				is_max = unit.PASSIVE_SKILL_3_LV >= unit.PASSIVE_SKILL_3_MAX_LV;
			}
			break;
			
			case "PASSIVE4" :
			{
				is_max = unit.PASSIVE_SKILL_4_LV >= unit.PASSIVE_SKILL_4_MAX_LV;
			}
			break;
		}
		
		if ( is_max )
		{
			MainViewController.ToastAlert(Localizer.Translate("최대 성장 레벨입니다."));
			return;
		}
		
		// The cost is the stage manager's cjf.skillUpCost; if A.JR.B returns false for GOLD at
		// that cost, the toast shows the text A.JR.B returns for GOLD.
		if ( !A.JR.B ( "GOLD", MainDataManager.GetStageManager().cjf.skillUpCost ) )
		{
			MainViewController.ToastAlert(A.JR.B("GOLD"));
			return;
		}
		
		// All checks passed; the level is raised locally and the server is updated later by
		// doSkillLevelUp.
		skillLevelUp(type);
	}
	
	/// <summary>
	/// Raises one skill level in memory, charges gold locally and marks the unit as needing a
	/// server save.
	/// </summary>
	private void skillLevelUp(string type)
	{
		// Set first, so the change is flushed even though no server call is made here.
		skillPointChanged = true;
		
		levelUpEffParent = null;
		// 임의로 스킬 증가
		switch(type)
		{
			case "TALENT" :
			{
				unit.TALENT_LV ++;
				
				levelUpEffParent = TalentInfoController.gameObject;
			}
			break;
			
			case "ACTIVE" :
			{
				unit.ACTIVE_SKILL_LV ++;
				
				levelUpEffParent = ActiveSkillInfoController.gameObject;
			}
			break;
			
			case "PASSIVE1" :
			{
				unit.PASSIVE_SKILL_1_LV ++;
				
				levelUpEffParent = PassiveSkill_1_InfoController.gameObject;
			}
			break;
			
			case "PASSIVE2" :
			{
				unit.PASSIVE_SKILL_2_LV ++;
				
				levelUpEffParent = PassiveSkill_2_InfoController.gameObject;
			}
			break;
			
			case "PASSIVE3" :
			{
				unit.PASSIVE_SKILL_3_LV ++;
				
				levelUpEffParent = PassiveSkill_3_InfoController.gameObject;
			}
			break;
			
			case "PASSIVE4" :
			{
				unit.PASSIVE_SKILL_4_LV ++;
				
				levelUpEffParent = PassiveSkill_4_InfoController.gameObject;
			}
			break;
		}
		
		// The effect is spawned under the object A.RR.B returns for the skill item and its
		// Label_LV path.
		if ( levelUpEffParent != null )
		{
			GameObject tmpObj1 = A.RR.B(levelUpEffParent, "Skill_Layer/LV/Label_LV");
			
			GameObject tmpObj2 = (GameObject)Instantiate(LevelUpEffectPrefab);
			// Assigning transform.parent keeps the world transform, so the local position and
			// scale are reset afterwards to place the effect relative to the label.
			tmpObj2.transform.parent = tmpObj1.transform;
			tmpObj2.transform.localPosition = new Vector3 (0f, 0f, -10000f);
			tmpObj2.transform.localScale = new Vector3 (1f, 1f, 1f);
			
			levelUpEffParent = null;
		}
		
		// Gold is deducted through updateCostInfo with a negative skillUpCost, one charge per
		// increment, before anything is sent to the server.
		MainDataManager.instance.updateCostInfo( "GOLD", -1 * MainDataManager.GetStageManager().cjf.skillUpCost );
		
		// 스킬 레벨 정보 세팅
		setSkills();
	}
	
	/// <summary>
	/// Overload without a callback, used by OnDisable.
	/// </summary>
	public void doSkillLevelUp()
	{
		doSkillLevelUp ( null );
	}

	/// <summary>
	/// Sends the locally changed unit through levelupSkill; cb runs only on success.
	/// </summary>
	public void doSkillLevelUp ( Action cb )
	{
		// With nothing pending it returns at once and cb is not called, which is why resetSkill
		// and addTeam open their layers directly in that case.
		if ( !skillPointChanged )
			return;
		
		// Cleared before the request so that a repeated call while it is in flight does not send
		// the unit twice.
		skillPointChanged = false;
		
		MainDataManager.instance.levelupSkill( unit,
			( UnitResult ret ) => {
				// On failure the server copy is fetched again and stored over the local one, and
				// notice data is reinitialized.
				if ( !ret.RESULT )
				{
					MainDataManager.instance.getUnityBySeq ( unit.UNIT_SEQ, ( UnitInfo ui ) => {
						MainDataManager.instance.setUnit( ui );
					} );
					
					MainDataManager.instance.updateNoticeData ( MainDataManager.Notice.INITIALIZE );
				}
				else
				{
					// On success the unit is stamped with the current local time as STATUS_AT and
					// stored back into the manager.
					unit.STATUS_AT = bType.dateToTxt( System.DateTime.Now ).ToString();
					
					MainDataManager.instance.setUnit ( unit );
					
					if ( cb != null )
						cb ();
				}
			}
		);
	}
	
	// ==================================================================================================
	
	public void addTalentPt()
	{
		// Server-side path: after the point and max-level checks, levelUp sends a request for this
		// one field, and the skill item is remembered for cbLoadList's effect.
		if ( unit.LEFT_SKILL_POINT < 1 )
		{
			MainViewController.ToastAlert(Localizer.Translate("레벨 업 포인트가 부족합니다."));
			return;
		}
		
		if ( unit.TALENT_LV >= unit.TALENT_MAX_LV )
		{
			MainViewController.ToastAlert(Localizer.Translate("최대 성장 레벨입니다."));
			return;
		}
		
		// levelUp may still return without a request because of the loading guard or the gold
		// check, but the effect parent below is set either way.
		levelUp("TALENT_LV");
		
		// The same point and max checks, the request and the effect target are repeated by the
		// active and the four passive variants below.
		levelUpEffParent = TalentInfoController.gameObject;
	}
	
	public void addActiveSkillPt()
	{
		if ( unit.LEFT_SKILL_POINT < 1 )
		{
			MainViewController.ToastAlert(Localizer.Translate("레벨 업 포인트가 부족합니다."));
			return;
		}
		
		if ( unit.ACTIVE_SKILL_LV >= unit.ACTIVE_SKILL_MAX_LV )
		{
			MainViewController.ToastAlert(Localizer.Translate("최대 성장 레벨입니다."));
			return;
		}
		
		levelUp("ACTIVE_SKILL_LV");
		
		levelUpEffParent = ActiveSkillInfoController.gameObject;
	}
	
	public void addPassiveSkill1Pt()
	{
		if ( unit.LEFT_SKILL_POINT < 1 )
		{
			MainViewController.ToastAlert(Localizer.Translate("레벨 업 포인트가 부족합니다."));
			return;
		}
		
		if ( unit.PASSIVE_SKILL_1_LV >= unit.PASSIVE_SKILL_1_MAX_LV )
		{
			MainViewController.ToastAlert(Localizer.Translate("최대 성장 레벨입니다."));
			return;
		}
		
		levelUp("PASSIVE_SKILL_1_LV");
		
		levelUpEffParent = PassiveSkill_1_InfoController.gameObject;
	}
	
	public void addPassiveSkill2Pt()
	{
		if ( unit.LEFT_SKILL_POINT < 1 )
		{
			MainViewController.ToastAlert(Localizer.Translate("레벨 업 포인트가 부족합니다."));
			return;
		}
		
		if ( unit.PASSIVE_SKILL_2_LV >= unit.PASSIVE_SKILL_2_MAX_LV )
		{
			MainViewController.ToastAlert(Localizer.Translate("최대 성장 레벨입니다."));
			return;
		}
		
		levelUp("PASSIVE_SKILL_2_LV");
		
		levelUpEffParent = PassiveSkill_2_InfoController.gameObject;
	}
	
	public void addPassiveSkill3Pt()
	{
		if ( unit.LEFT_SKILL_POINT < 1 )
		{
			MainViewController.ToastAlert(Localizer.Translate("레벨 업 포인트가 부족합니다."));
			return;
		}
		
		if ( unit.PASSIVE_SKILL_3_LV >= unit.PASSIVE_SKILL_3_MAX_LV )
		{
			MainViewController.ToastAlert(Localizer.Translate("최대 성장 레벨입니다."));
			return;
		}
		
		levelUp("PASSIVE_SKILL_3_LV");
		
		levelUpEffParent = PassiveSkill_3_InfoController.gameObject;
	}
	
	public void addPassiveSkill4Pt()
	{
		if ( unit.LEFT_SKILL_POINT < 1 )
		{
			MainViewController.ToastAlert(Localizer.Translate("레벨 업 포인트가 부족합니다."));
			return;
		}
		
		if ( unit.PASSIVE_SKILL_4_LV >= unit.PASSIVE_SKILL_4_MAX_LV )
		{
			MainViewController.ToastAlert(Localizer.Translate("최대 성장 레벨입니다."));
			return;
		}
		
		levelUp("PASSIVE_SKILL_4_LV");
		
		levelUpEffParent = PassiveSkill_4_InfoController.gameObject;
	}
	
	// ==================================================================================================
	
	private bool loading = false;
	
	// 레벨 업 이전 유닛의 포인트
	private int left_point = 0;
	
	/// <summary>
	/// Sends one skill level-up request by field name; loading blocks further requests until
	/// cbLevelUp or OnEnable clears it.
	/// </summary>
	private void levelUp(string type)
	{
		// A second tap while a request is pending is ignored.
		if ( loading ) return;
		
		// Snapshot of the points before the request, compared in cbLevelUp to detect a reply that
		// spent nothing.
		left_point = unit.LEFT_SKILL_POINT;
		
		if ( !A.JR.B ( "GOLD", MainDataManager.GetStageManager().cjf.skillUpCost ) )
		{
			MainViewController.ToastAlert(A.JR.B("GOLD"));
			return;
		}
		
		// Set only after the gold check passes, so a failed gold check leaves the guard open.
		loading = true;
		
		MainDataManager.instance.levelupSkill( type,
			unit.UNIT_SEQ,
			cbLevelUp
		);
	}
	
	/// <summary>
	/// Success stores the returned unit and refreshes it; failure, or a success that did not change
	/// the points, reloads the full list before redrawing.
	/// </summary>
	private void cbLevelUp(UnitResult ret)
	{
		if ( ret.RESULT )
		{
			MainDataManager.instance.setUnit(ret.UNIT);
			
			MainDataManager.instance.updateNoticeData ( MainDataManager.Notice.INITIALIZE );
			
			unit = MainDataManager.instance.getUnitBySeq( unit.UNIT_SEQ );
			
			// For example, with 3 points before and still 3 after, the reply is logged as bad and
			// the whole list is reloaded instead of playing the effect.
			if ( unit.LEFT_SKILL_POINT == left_point )
			{
				Debug.LogError("BAD RESULT : "+unit.LEFT_SKILL_POINT);
				loading = false;
				
				MainDataManager.instance.loadList((ResultInfo ret1) => {
					reloadUnit();
				});
				
				return;
			}
			
			// Normal success, which clears the guard, plays the effect and redraws.
			cbLoadList();
		}
		else
		{
			// The guard is cleared before the list reload so the player can retry.
			loading = false;
			
			MainDataManager.instance.loadList((ResultInfo ret1) => {
				reloadUnit();
			});
		}
	}
	
	/// <summary>
	/// Finishes a successful levelUp: it places the level-up effect on the remembered skill item,
	/// then refreshes the popup and the unit list.
	/// </summary>
	private void cbLoadList()
	{
		loading = false;
		
		if ( levelUpEffParent != null )
		{
			GameObject tmpObj1 = A.RR.B(levelUpEffParent, "Skill_Layer/LV/Label_LV");
			
			GameObject tmpObj2 = (GameObject)Instantiate(LevelUpEffectPrefab);
			tmpObj2.transform.parent = tmpObj1.transform;
			tmpObj2.transform.localPosition = new Vector3 (0f, 0f, -10000f);
			tmpObj2.transform.localScale = new Vector3 (1f, 1f, 1f);
			
			levelUpEffParent = null;
		}
		
		reloadUnit();
	}

	/// <summary>
	/// Does nothing while the popup is inactive; otherwise it redraws from the manager's copy and
	/// pushes the unit to the AllUnitListController found by A.RR.B.
	/// </summary>
	private void reloadUnit()
	{
		if ( !gameObject.activeInHierarchy ) return;
		unit = MainDataManager.instance.getUnitBySeq( unit.UNIT_SEQ );

		setUnit( unit );

		A.RR.B("Camera/04_Team/01_List/00_Unit_All_New").GetComponent<AllUnitListController>().setUnitUpdate(unit);
	}

	/// <summary>
	/// Same as reloadUnit, but it clears DrawedUnit to force a model rebuild and also reloads the
	/// team units through LobbyTeamUnitController2.
	/// </summary>
	private void reloadUnit2()
	{
		if ( !gameObject.activeInHierarchy ) return;

		DrawedUnit = null;

		unit = MainDataManager.instance.getUnitBySeq( unit.UNIT_SEQ );

		setUnit( unit );

		A.RR.B("Camera/04_Team/01_List/00_Unit_All_New").GetComponent<AllUnitListController>().setUnitUpdate(unit);
		A.RR.B("Camera/04_Team/90_Team").GetComponent<LobbyTeamUnitController2>().LoadTeamUnit();
	}

	/// <summary>
	/// Callers pass slot 1 to 6; the accessory slot 5 takes the full reload with model rebuild, and
	/// the others the lighter reload.
	/// </summary>
	private void reloadUnitWithEquip(int slot)
	{
		if ( slot == 5 )
			reloadUnit2();
		else
			reloadUnit();

		GameObject EquipSlot = null;
		if( slot == 1 ){EquipSlot = Equip1Controller.gameObject;}
		if( slot == 2 ){EquipSlot = Equip2Controller.gameObject;}
		if( slot == 3 ){EquipSlot = Equip3Controller.gameObject;}
		if( slot == 4 ){EquipSlot = Equip4Controller.gameObject;}
		if( slot == 5 ){EquipSlot = Equip5Controller.gameObject;}
		if( slot == 6 ){EquipSlot = Equip6Controller.gameObject;}

		// The equip effect is parented to the chosen slot's controller and reset to local scale 1,
		// as with the skill effect.
		GameObject EquipEffect = (GameObject)Instantiate(EquipEffectPrefab);
		EquipEffect.transform.parent = EquipSlot.transform;
		EquipEffect.transform.localPosition = new Vector3(0f, 0f, -10000f);
		EquipEffect.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	// 현재 유닛이 팀 설정으로 인해 변경 된 경우 로딩
	private void reloadTeam()
	{
		// 유닛 정보 갱신
		unit = MainDataManager.instance.getUnitBySeq( unit.UNIT_SEQ );
		
		// Runs on TEAM_CHANGED; the redraw is skipped while inactive, but the field still holds
		// the latest copy.
		reloadUnit();		
		// Also lifts the setPosition lock early, so a new position can be chosen once the team
		// change is known.
		team_set = false;
	}
	
	/// <summary>
	/// Redraws without rebuilding the model so the animation and effect below play on the existing
	/// one.
	/// </summary>
	private void reloadUnitWithAni()
	{
		unit = MainDataManager.instance.getUnitBySeq( unit.UNIT_SEQ );
		setUnit( unit, false );
		
		A.RR.B("Camera/04_Team/01_List/00_Unit_All_New").GetComponent<AllUnitListController>().setUnitUpdate(unit);
		
		// 트랜스포머 이펙트 실행
		unitAnimation();
		
		// Turning the layer off and then on again restarts its effect even when it is already
		// active.
		if ( EffectLayer != null )
		{
			EffectLayer.SetActive(false);
			EffectLayer.SetActive(true);
		}
	}
	
	public void showStatLayer()
	{
		SkillInfoLayer.SetActive(false);
		StatInfoLayer.SetActive(true);
	}
	
	public void showSkillLayer()
	{
		SkillInfoLayer.SetActive(true);
		StatInfoLayer.SetActive(false);
	}
	
	/// <summary>
	/// Keeps at least one unit in the attack team: removal is requested only when the team has more
	/// than one member.
	/// </summary>
	private void removeFromTeam()
	{
		List<UnitInfo> ATTACK_TEAM = MainDataManager.instance.getListATTACK_TEAM();
		
		if ( ATTACK_TEAM.Count > 1 )
			MainDataManager.instance.setOutFromAttackTeam(unit.UNIT_SEQ, cbRemoveFromTeam);
		else
			MainViewController.ToastAlert(Localizer.Translate("적어도 한 명 이상의 영웅이 팀에 배치되어야 합니다."));
	}
	
	/// <summary>
	/// The popup is closed whatever the result; ATTACK_TEAM is set to 0 locally only on success.
	/// </summary>
	private void cbRemoveFromTeam(ResultInfo ret)
	{
		if ( ret.RESULT )
		{
			MainViewController.ToastAlert(Localizer.Translate("팀 해제를 완료했습니다."));
			
			unit.ATTACK_TEAM = 0;
		}
		
		closeHeroPopup();
	}
	
	/// <summary>
	/// Marks this unit for a team position swap, then sends setTeamPositionChangeMode to the object
	/// A.RR.B returns for "04_Team".
	/// </summary>
	private void setTeamPositionChangeMode()
	{
		MainDataManager.instance.setAttackTeamChangeUnit( unit );
		
		A.RR.B("04_Team").SendMessage("setTeamPositionChangeMode");
	}
	
	/// <summary>
	/// Blocked during training; pending local skill changes are saved first, and the reset layer
	/// opens only after that save succeeds.
	/// </summary>
	private void resetSkill()
	{
		CardTrainingInfo tmpTrainingInfo = MainDataManager.instance.getCardTrainingInfoByUnitSeq(unit.UNIT_SEQ);
		
		if ( tmpTrainingInfo != null )
		{
			MainViewController.ToastAlert(Localizer.Translate("훈련 중에는 이용할 수 없습니다."));
			return;
		}

		// doSkillLevelUp calls its callback only on success, so a failed save leaves the reset
		// layer closed.
		if ( skillPointChanged )
		{
			doSkillLevelUp ( delegate() {
				SkillResetLayer.SetActive(true);
			} );
		}
		else
		{
			SkillResetLayer.SetActive(true);
		}
	}
	
	/// <summary>
	/// On success the notices are reinitialized and the full list is reloaded before the popup is
	/// redrawn; failure changes nothing.
	/// </summary>
	private void cbResetSkillLevel(ResultInfo ret)
	{
		if ( ret.RESULT )
		{
			MainDataManager.instance.updateNoticeData ( MainDataManager.Notice.INITIALIZE );
			
			MainDataManager.instance.loadList( ( ResultInfo r ) => {
				reloadUnit();
			} );
		}
	}
	
	// ==================================================================================================
	
	public void setUserItem( int slotIndex )
	{
		// slotIndex follows the Equip controllers, 1 to 6.
		EquipLayerCtrl.setEquip( unit, slotIndex );
	}
	
	public void setUserAccessory()
	{
		// The accessory always uses slot 5, matching Equip5Controller.
		EquipLayerCtrl.setEquip( unit, 5 );
	}
	
	public void closeHeroPopup()
	{
		// The popup is deactivated only when closeLayer returns true.
		if ( LayerController.closeLayer() )
			gameObject.SetActive(false);
	}

	// 회원포인트로 교환 프로세스
	public void exchangeApt()
	{
		// The exchange is offered only for RANK 3 and above; a confirmation showing the point
		// value must be accepted before the request is sent.
		UnitInfo ui = unit;
		
		// 캐릭터 등급이 3등급 이상만 회원포인트 변환 기능이 가능하게 한다.
		if ( ui.RANK < 3 )
		{
			MainViewController.ToastAlert ( Localizer.Translate("3등급 이상의 영웅만 회원포인트 교환이 가능합니다.") );
			
			return;
		}
		
		// apointUnit takes a list of sequences; here it holds only this unit.
		List<long> list = new List<long> ();
		list.Add ( ui.UNIT_SEQ );
		
		int apoint = MainDataManager.instance.getUnitApoint ( unit.UNIT_SEQ );
		
		// The dialog text has _VALUE_ replaced by the unit's point value, and the popup closes
		// after the reply whatever the result.
		GameObject.Find ( "00_Common" ).GetComponent<MainViewController> ().confirm( Localizer.Translate("_VALUE_회원포인트로 교환하시겠습니까?").Replace("_VALUE_", apoint.ToString()), delegate() {
			MainDataManager.instance.apointUnit ( list,
				delegate( ResultInfo ret ) {
					closeHeroPopup();
				}
			);
		});
	}
	
	
	/// <summary>
	/// Plays one animation chosen by getAniTypeCount, then returns to IDLE_0 after one second
	/// through unitIdle.
	/// </summary>
	private void unitAnimation()
	{
		if ( unitObject == null )
			return;
		
		bool suc = unitObject.doUnityAniSingle ( unitObject.getAniTypeCount(), 1f );
		Invoke ( "unitIdle", 1f );
	}
	
	/// <summary>
	/// Steps through animation numbers 1 to 13, one per second; a number whose animation fails to
	/// start is skipped at once.
	/// </summary>
	private void startAni(int i)
	{
		AniType aniType = AniType.IDLE_1;
		
		switch(i)
		{
			case 1 : aniType = AniType.IDLE_1; break;
			case 2 : aniType = AniType.IDLE_2; break;
			case 3 : aniType = AniType.MOVE_0; break;
			case 4 : aniType = AniType.MOVE_1; break;
			case 5 : aniType = AniType.WIN; break;
			case 6 : aniType = AniType.SKILL_0; break;
			case 7 : aniType = AniType.SKILL_1; break;
			case 8 : aniType = AniType.SKILL_2; break;
			case 9 : aniType = AniType.SKILL_3; break;
			case 10 : aniType = AniType.SKILL_4; break;
			case 11 : aniType = AniType.SKILL_5; break;
			case 12 : aniType = AniType.SKILL_6; break;
			case 13 : aniType = AniType.SKILL_7; break;
			case 14 : aniType = AniType.SKILL_8; break;
		}
		
		// Reaching 14 ends the chain without playing that entry and returns to idle after one
		// second.
		if(i == 14)
		{
			Invoke( "unitIdle", 1f);
			return;
		}
			
		bool suc = unitObject.doUnityAniSingle ( aniType, 1f );
		if ( !suc )
		{
			startAni( i + 1 );
			return;
		}
		
		// Each step schedules the next one a second later, for example 3 then 4, until 14 is
		// reached.
		Util.GameExtensions.InvokeDelayed ( this, () => startAni( i + 1 ), 1f );
	}

	/// <summary>
	/// Returns the model to IDLE_0; it is scheduled by name through Invoke.
	/// </summary>
	private void unitIdle()
	{
		if ( unitObject == null )
			return;
		
		bool suc = unitObject.doUnityAniSingle ( AniType.IDLE_0, 1f );
	}

	/// <summary>
	/// Fixed-argument wrappers for positions 1 to 4, each passing its number to setPosition.
	/// </summary>
	private void setPosition1()
	{
		setPosition(1);
	}
	
	private void setPosition2()
	{
		setPosition(2);
	}
	
	private void setPosition3()
	{
		setPosition(3);
	}
	
	private void setPosition4()
	{
		setPosition(4);
	}
	
	/// <summary>
	/// Lock that allows only one position change at a time; it is cleared after two seconds or by
	/// reloadTeam.
	/// </summary>
	bool team_set = false;
	
	/// <summary>
	/// Sends a position change for this unit using a blank UnitInfo that carries only POSITION.
	/// </summary>
	private void setPosition ( int pos )
	{
		if ( team_set )
			return;
		
		// Repeated taps within two seconds are ignored.
		team_set = true;
		
		// 위치 변경
		UnitInfo ui = new UnitInfo ();
		// Only POSITION is set, so for example pos 3 sends position 3 for this unit's sequence.
		ui.POSITION = pos;
		MainDataManager.instance.setAttackTeamUnitValueBySeq ( unit, ui );
		
		// The lock is released after two seconds even if no TEAM_CHANGED notice arrives.
		Util.GameExtensions.InvokeDelayed ( this, () => { team_set = false; }, 2f );
	}
	
	/// <summary>
	/// Blocked during training; pending skill changes are saved first, and the team set layer opens
	/// only after that save succeeds.
	/// </summary>
	private void addTeam ()
	{
		CardTrainingInfo tmpTrainingInfo = MainDataManager.instance.getCardTrainingInfoByUnitSeq(unit.UNIT_SEQ);
		
		if ( tmpTrainingInfo != null )
		{
			MainViewController.ToastAlert(Localizer.Translate("훈련 중에는 이용할 수 없습니다."));
			return;
		}

		// As in resetSkill, a failed save keeps TeamSetLayer closed because the callback runs only
		// on success.
		if ( skillPointChanged )
		{
			doSkillLevelUp ( delegate() {
				TeamSetLayer.SetActive(true);
			} );
		}
		else
		{
			TeamSetLayer.SetActive(true);
		}
	}
}
