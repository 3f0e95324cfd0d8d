/*
 * Fills one skill slot of a unit panel from a UnitInfo: setTalent, setActiveSkill or setSkill
 * picks what the slot shows, fills its icon, name and level labels, and sets the flag that records
 * the kind of slot. Labels and layers that may be unassigned are null-checked, but OpenLayer,
 * SkillNameLabel and SkillIconSprite are used directly. Each setter then calls setPlusIcon, which
 * decides whether the level-up marker and its cost show. Later, showSkillInfo reads the stored
 * flags, index and level to build a skill popup, and closeSkillInfo destroys the last popup it
 * built.
 */
using UnityEngine;

public class UnitSkillInfoController : MonoBehaviour {
	public GameObject LockedLayer;
	public UILabel TierInfoLabel;
	
	public GameObject OpenLayer;
	public UISprite SkillIconSprite;
	public UILabel SkillPointLabel;
	public UILabel SkillMaxPointLabel;
	public UILabel SkillNameLabel;

	public GameObject effectPrefab;

	public GameObject ResetBtnLayer;
	public UILabel ResetCostLabel;
	
	public GameObject CostLayer;
	public UILabel CostLabel;
	/// <summary>
	/// The three kind flags start false and are never cleared. showSkillInfo checks each flag on
	/// its own, so every flag set on this instance triggers its own popup setter.
	/// </summary>
	bool is_talent = false;
	bool is_a_skill = false;
	bool is_p_skill = false;
	UnitInfo unit;
	/// <summary>
	/// Only setSkill writes skill_idx and skill_lv. An index of 0 marks an empty passive slot, and
	/// showSkillInfo then opens no popup.
	/// </summary>
	int skill_idx;
	int skill_lv;

	/// <summary>
	/// Holds only the newest popup. A second showSkillInfo replaces the reference, so
	/// closeSkillInfo destroys that one only.
	/// </summary>
	GameObject skillInfoLayer;

	public void setTalent(UnitInfo unit){
		this.unit = unit;

		if (LockedLayer != null) {
			LockedLayer.SetActive(false);
		}
		
		OpenLayer.SetActive(true);
		is_talent = true;

		A.KR.B (SkillIconSprite, (UISprite)null, unit.TALENT_IDX);

		if(SkillPointLabel!=null){
			SkillPointLabel.text = "LV" + unit.TALENT_LV + "/" +unit.TALENT_MAX_LV;

			if(ResetBtnLayer!=null){
				// The reset button shows only once a level has been spent. The cost grows with the
				// level: a per-level cost of 100 at level 3 gives "300".
				ResetBtnLayer.SetActive(unit.TALENT_LV>0);
				ResetCostLabel.text = (MainDataManager.GetStageManager().cjf.skillResetCost * unit.TALENT_LV).ToString();
			}
		}
		if(SkillMaxPointLabel!=null){
			SkillMaxPointLabel.text = "/"+unit.TALENT_MAX_LV;
		}

		SkillNameLabel.text = unit.TALENT_NAME;

		setPlusIcon (unit.TALENT_LV,unit.TALENT_MAX_LV,unit.LEFT_SKILL_POINT);
	}

	public void setActiveSkill(UnitInfo unit){
		this.unit = unit;

		if (LockedLayer != null) {
			LockedLayer.SetActive(false);
		}
		
		OpenLayer.SetActive(true);
		is_a_skill = true;

		A.XNB activeSkill = MainDataManager.GetCharManager().B(unit.ACTIVE_SKILL_IDX);

		SkillIconSprite.spriteName = activeSkill.SPRITE_NAME;

		setSkillInfo (activeSkill, unit.ACTIVE_SKILL_LV);
		setPlusIcon (unit.ACTIVE_SKILL_LV,activeSkill.SKILL_MAX_LV,unit.LEFT_SKILL_POINT);
	}

	public void setSkill(UnitInfo unit, int tier){
		this.unit = unit;
		is_p_skill = true;
		// A tier outside 1 to 4 leaves skill_idx and skill_lv as they were, which is 0 on a fresh
		// instance, so the slot shows as locked.
		switch(tier){
		case 1:
			skill_idx = unit.PASSIVE_SKILL_1_IDX;
			skill_lv = unit.PASSIVE_SKILL_1_LV;
			break;
		case 2:
			skill_idx = unit.PASSIVE_SKILL_2_IDX;
			skill_lv = unit.PASSIVE_SKILL_2_LV;
			break;
		case 3:
			skill_idx = unit.PASSIVE_SKILL_3_IDX;
			skill_lv = unit.PASSIVE_SKILL_3_LV;
			break;
		case 4:
			skill_idx = unit.PASSIVE_SKILL_4_IDX;
			skill_lv = unit.PASSIVE_SKILL_4_LV;
			break;
		}
		
		// Example: a unit with TIER 2 asked for tier 3 gets the locked branch, and so does any
		// tier whose passive index is 0.
		if(unit.TIER<tier || skill_idx==0){//열리지 않음
			if (LockedLayer != null) {
				LockedLayer.SetActive(true);
			}

			if(TierInfoLabel!=null){
				TierInfoLabel.text = A.MR.B(tier+"차 직업");
			}

			// PlusLayer is looked up under OpenLayer, so hiding OpenLayer also hides the plus
			// marker.
			OpenLayer.SetActive(false);

			if(ResetBtnLayer!=null){
				ResetBtnLayer.SetActive(false);
			}
		}else{
			if (LockedLayer != null) {
				LockedLayer.SetActive(false);
			}
			
			OpenLayer.SetActive(true);
			
			A.XNB passiveSkill = MainDataManager.GetCharManager().C (skill_idx);
			
			SkillIconSprite.spriteName = passiveSkill.SPRITE_NAME;
			
			setSkillInfo (passiveSkill, skill_lv);

			setPlusIcon (skill_lv,passiveSkill.SKILL_MAX_LV,unit.LEFT_SKILL_POINT);
		}
	}

	/// <summary>
	/// Shared by the active and passive paths. It fills the same labels that setTalent fills
	/// inline, including the linear reset cost.
	/// </summary>
	public void setSkillInfo(A.XNB skill, int lv){
		SkillNameLabel.text = skill.SKILL_NAME;

		if (SkillPointLabel != null) {
			SkillPointLabel.text = "LV"+lv+"/"+skill.SKILL_MAX_LV;

			if(ResetBtnLayer!=null){
				ResetBtnLayer.SetActive(lv>0);
				ResetCostLabel.text = (MainDataManager.GetStageManager().cjf.skillResetCost * lv).ToString();
			}
		}

		if(SkillMaxPointLabel!=null){
			SkillMaxPointLabel.text = "/"+skill.SKILL_MAX_LV;
		}
	}
	
	public void showSkillInfo(){
		if(is_p_skill){
			if(skill_idx==0){
				return;
			}
		}

		int depth;

		// The popup's local z is -700000 while an object named TutorialManager exists, and -100000
		// otherwise.
		if (GameObject.Find ("TutorialManager") != null) {
			depth = -700000;
		} else {
			depth = -100000;
		}

		skillInfoLayer = (GameObject)Instantiate (Resources.Load ("Skill/Popup_Skill",typeof(GameObject)));
		// Assigning transform.parent keeps world placement, so the local position and scale are
		// set right after reparenting.
		skillInfoLayer.transform.parent = GameObject.Find("Camera").transform;
		skillInfoLayer.transform.localPosition = new Vector3(0,0,depth);
		skillInfoLayer.transform.localScale = new Vector3(1,1,1);
		SkillInfoController sic = skillInfoLayer.GetComponent<SkillInfoController>();
		if(is_a_skill){
			sic.setUnitActiveSkillInfo(unit);
		}
		if(is_p_skill){
			sic.setUnitPassiveSkillInfo(skill_idx,skill_lv,unit);
		}
		if(is_talent){
			sic.setUnitTalentInfo(unit);
		}
	}

	public void closeSkillInfo(){
		Destroy (skillInfoLayer);
	}
	
	public void setPlusIcon(int lv, int max, int left){
		// Example: level 5 of max 5 hides the marker, and so does level 2 of 5 with 0 points left.
		// Level 2 of 5 with 1 point left shows it.
		bool show = lv<max && left>0;

		// FindChild matches a direct child named "PlusLayer". A missing child is skipped, but the
		// cost layer is still updated.
		if (OpenLayer.transform.FindChild ("PlusLayer") != null) {
			OpenLayer.transform.FindChild ("PlusLayer").gameObject.SetActive (show);
		}
		if(show){
			setCost();
		}else{
			hideCost();
		}
	}

	public void hidePlus(){
		if (OpenLayer.transform.FindChild ("PlusLayer") != null) {
			OpenLayer.transform.FindChild ("PlusLayer").gameObject.SetActive (false);
		}
		hideCost();
	}

	void setCost(){
		if (CostLayer != null) {
			int cost = MainDataManager.GetStageManager().cjf.skillUpCost;
			// The label is written even when the cost is 0 and the layer is hidden. "n0" adds
			// digit grouping with no decimals, so 12000 becomes "12,000" under a comma-grouping
			// culture.
			CostLayer.SetActive(cost>0);
			CostLabel.text = cost.ToString ("n0");
		}
	}

	void hideCost(){
		if(CostLayer!=null){
			CostLayer.SetActive (false);
		}
	}
}
