/*
 * Shows a read-only profile of another player's unit: name, rarity, rank, job, level, power,
 * build-up progress, a unit layer, six equipment slots, skill slots and stats. setUnit is the
 * single entry point. It stores the unit and then hands it to the slot, skill and stat
 * controllers, and each of them is told to hide its icon or plus button. Enabling the panel resets
 * it to the skill tab. Disabling it passes UnitLayer to SR.B and flags the stat controller for
 * repositioning.
 */
using UnityEngine;
using A;
using System;

public class FriendUnitInfoController: MonoBehaviour {
	public UILabel HeroNameLabel;	
	public UISprite HeroRareSprite;
	public UISprite RareMark;
	public GameObject UnitLayer;
	public UISlider RankSlider;
	public UISprite JobIconSprite;
	public UILabel JobNameLabel;
	public UILabel PowerLabel;
	
	public UILabel HeroLevelLabel;
	public UILabel HeroLevelExpLabel;
	public UISlider HeroLevelExpSlider;
	public UILabel BuildUpPtLabel;
	public UILabel BuildUpExpLabel;
	public UISlider BuildUpExpSlider;
	public EquipSlotController Equip1Controller;
	public EquipSlotController Equip2Controller;
	public EquipSlotController Equip3Controller;
	public EquipSlotController Equip4Controller;	
	public AccEquipSlotController Equip5Controller;
	public EquipSlotController Equip6Controller;
	
	
	public UnitSkillInfoController TalentInfoController;
	public UnitSkillInfoController ActiveSkillInfoController;
	public UnitSkillInfoController PassiveSkill_1_InfoController;
	public UnitSkillInfoController PassiveSkill_2_InfoController;
	public UnitSkillInfoController PassiveSkill_3_InfoController;
	public UnitSkillInfoController PassiveSkill_4_InfoController;
	public UILabel SkillPointLabel;	
	
	public GameObject InfoBoxLayer;
	public GameObject SkillInfoLayer;
	public GameObject StatInfoLayer;
	
	public StatInfoController statInfoController;
	public UICheckbox SkillTabCheckbox;
	
	public GameObject UnitEquipInfoLayer;
	
	/// <summary>
	/// Set by setUnit and read by the drawing methods and calculateSkillPoint, so those need
	/// setUnit to have run first.
	/// </summary>
	UnitInfo unit;
	// Use this for initialization
	void OnEnable () {
		initLayer();
	}
	void OnDisable(){
		SR.B(UnitLayer); 		
		statInfoController.set_is_reposition(true);
	}
	
	void initLayer(){
		InfoBoxLayer.SetActive(true);
		SkillInfoLayer.SetActive(true);
		StatInfoLayer.SetActive(false);
		
		// Checks the skill tab box to match the skill layer that was just shown.
		SkillTabCheckbox.isChecked = true;
	}
	
	public void setUnit(UnitInfo unit){
		this.unit = unit; 
		HeroNameLabel.text = unit.HERO_NAME;		
		SR.B(HeroRareSprite, unit);		
		// The sprite name is built from the rarity, so RARE 3 gives "RareMark_3_CN".
		RareMark.spriteName = "RareMark_" + unit.HERO.RARE + "_CN";

		SR.B(RankSlider, unit);
		// Unit rank spans 6 steps on this slider: rank 6 fills it, and rank 3 gives 0.5.
		RankSlider.sliderValue = ((float)unit.RANK / 6f);
		
		
		setJobInfo();
		KR.B(JobIconSprite, unit.JOB_TYPE);
		JobNameLabel.text = unit.JOB_NAME;
		HeroLevelLabel.text = unit.LEVEL.ToString();
		HeroLevelExpLabel.text = unit.EXP_PERC + "%";
		HeroLevelExpSlider.sliderValue = ((float)unit.EXP_PERC / 100f);
		PowerLabel.text = unit.POWER.ToString();
		setBuildupInfo(this.unit);
		setRankInfo(this.unit);

		drawUnitLayer();
		
		setItems();
		setSkills();
		setStats();
	}

	void setBuildupInfo(UnitInfo unit){
		BuildUpPtLabel.text = "+" + unit.BUILDUP_PT;
		// A build-up point of 5 clears the experience text and empties the slider. Otherwise
		// BUILDUP_PT 2 with BUILDUP_EXP_PERC 40 shows "+2", "40%" and 0.4.
		if(unit.BUILDUP_PT == 5){
			BuildUpExpLabel.text = string.Empty;
			BuildUpExpSlider.sliderValue = 0f;
		}else{
			BuildUpExpLabel.text = unit.BUILDUP_EXP_PERC + "%";
			BuildUpExpSlider.sliderValue = ((float)unit.BUILDUP_EXP_PERC / 100f);
		}
	}
	void setRankInfo(UnitInfo unit){
		
	}	
	void setJobInfo(){
	}
	void drawUnitLayer(){
		// Any exception while building the unit layer is logged by its message only, so setUnit
		// still goes on to fill items, skills and stats.
		try{
		SR.B(UnitLayer);

		HL layer = SR.B(unit, UnitLayer, true);
		} catch(Exception ex){
			GameLog.Print(ex.Message);
		}
	}
	
	void setItems(){
		// Every slot controller receives the whole unit. Slot 5 is the accessory controller and
		// takes setUserAccessory. hideIcon is called right after each set.
		Equip1Controller.setUserItem(unit);
		Equip1Controller.hideIcon();
		Equip2Controller.setUserItem(unit);
		Equip2Controller.hideIcon();
		Equip3Controller.setUserItem(unit);
		Equip3Controller.hideIcon();
		Equip4Controller.setUserItem(unit);
		Equip4Controller.hideIcon();
		Equip5Controller.setUserAccessory(unit);
		Equip5Controller.hideIcon();
		Equip6Controller.setUserItem(unit);
		Equip6Controller.hideIcon();

		
	}
	void setSkills(){
		TalentInfoController.setTalent(unit);
		TalentInfoController.hidePlus();
		ActiveSkillInfoController.setActiveSkill(unit);
		ActiveSkillInfoController.hidePlus();
		// The passive skill controllers are given positions 1 to 4 in order.
		PassiveSkill_1_InfoController.setSkill(unit, 1);		
		PassiveSkill_1_InfoController.hidePlus();
		PassiveSkill_2_InfoController.setSkill(unit, 2);		
		PassiveSkill_2_InfoController.hidePlus();
		PassiveSkill_3_InfoController.setSkill(unit, 3);		
		PassiveSkill_3_InfoController.hidePlus();
		PassiveSkill_4_InfoController.setSkill(unit, 4);
		PassiveSkill_4_InfoController.hidePlus();
		
		calculateSkillPoint();
	}
	void setStats(){
		statInfoController.setUnit(unit);		
	}
	
	public void calculateSkillPoint(){
		SkillPointLabel.text = unit.LEFT_SKILL_POINT.ToString();
	}
	
	/// <summary>
	/// The two layer toggles are opposites of each other; InfoBoxLayer is left as it is.
	/// </summary>
	public void showStatLayer(){
		SkillInfoLayer.SetActive(false);
		StatInfoLayer.SetActive(true);
	}
	public void showSkillLayer(){
		SkillInfoLayer.SetActive(true);
		StatInfoLayer.SetActive(false);

	}
	
		 
}
