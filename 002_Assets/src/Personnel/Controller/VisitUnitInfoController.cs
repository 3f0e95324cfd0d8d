/*
 * Fills a read-only panel for a visiting unit. setVisitUnit stores the unit and, when it is not
 * null, _setHero writes name, job, stats, level and rank. It also fills the talent and skill
 * blocks, rebuilds the model under unitLayer and shows BUILDUP_PT. Experience fields are always
 * blanked and zeroed rather than computed. showTalentInfo and showSkillInfo open their popups and
 * pass the unit by message.
 */
using UnityEngine;

public class VisitUnitInfoController : MonoBehaviour {
	public UILabel HeroName;
	public UILabel HeroJob;
	public UISprite JobIcon;
	public UISprite JobSkillIcon;
	public UISprite TalentIconSprite;
	public UISprite TalentLevelSprite;
	
	public UISprite AwakenSkillSprite;
	public Table JobTable;
	
	public UILabel Stamina;
	public UILabel Strength;
	public UILabel Intelligence;
	public UILabel Agility;
	
	public UILabel Level;
	public UISlider Rank;
	public UISlider ExpSlider;
	public UILabel ExpPercent;

	// 재능
	public GameObject TalentInfo;
	public UILabel TalentName;
	public UILabel TalentLevel;
	public UISlider TalentExpSlider;
	public UILabel TalentExpPercent;
	
	// 기술
	public GameObject JobInfo;
	public UILabel JobSkillName;
	public UILabel JobSkillLevel;
	public UISlider JobSkillExpSlider;
	public UILabel JobSkillExpPercent;

	public GameObject unitLayer;
	
	// 장비 슬롯
	public EquipSlotController equip1Slot, equip2Slot;
	public HeroItemSlotController heroItemSlot;
	public AccEquipSlotController accessorySlot;
	
	// 상세정보 팝업
	public GameObject talentInfoPopup;
	public GameObject skillInfoPopup;


	// 돌파재료
	public GameObject CompoundPTLayer;
	public UILabel CompoundPTLabel;

	// 각성
	public GameObject AwakenLayer;

	private UnitInfo selectedUnit;

	public void setVisitUnit(UnitInfo unit){
		selectedUnit = unit;
		if(selectedUnit != null){
			_setHero();			
		}
	}

	void _setHero (){
		HeroName.text = selectedUnit.HERO_NAME;
		HeroJob.text = selectedUnit.JOB_NAME;
		
		setJobIcon(selectedUnit.JOB_TYPE);
		
		// 애니메이션 스킬 파일명 변경
		A.KR.C (JobSkillIcon, selectedUnit.JOB_IDX);
		
		// 스테이터스 세팅
		Stamina.text = selectedUnit.STAMINA + "";
		Strength.text = selectedUnit.STRENGTH + "";
		Intelligence.text = selectedUnit.INTELLIGENCE + "";
		Agility.text = selectedUnit.AGILITY + "";
		
		// 레벨 세팅
		// 경험치 세팅
		if(selectedUnit.LEVEL >= selectedUnit.HERO_LV_MAX){
			// Level is capped at HERO_LV_MAX, so LEVEL 62 with a max of 60 shows 60.
			Level.text = selectedUnit.HERO_LV_MAX.ToString();
		} else {
			Level.text = selectedUnit.LEVEL + "";
		}
		ExpPercent.text = string.Empty;
		ExpSlider.sliderValue = 0.0f;
		
		// 재능 세팅
		setTalentInfo(selectedUnit);		
		setJobInfo(selectedUnit);

		if(Rank != null){
			// RANK is scaled against 7, so rank 3 gives about 0.43 and rank 7 fills the slider.
			Rank.sliderValue = selectedUnit.RANK / (float)7;
		}
		
		// 이미지 세팅
		setUnit();

		// 돌파재료 세팅
		if(CompoundPTLayer != null){
			// The layer is checked for null, but the label below is written either way. For
			// example, BUILDUP_PT 5 gives +5.
			CompoundPTLayer.SetActive(selectedUnit.BUILDUP_PT > 0);
		}
		CompoundPTLabel.text = "+" + selectedUnit.BUILDUP_PT;
	}
	
	void setUnit(){
		A.SR.B(unitLayer);
		A.HL heroObj = A.SR.B(selectedUnit, unitLayer, true);		
	}
	
	private void setJobIcon(int jobType){
		A.KR.B(JobIcon, jobType);
	}

	void setTalentInfo(UnitInfo selectedUnit){
		GameLog.Print(selectedUnit.TALENT_IDX);
		GameLog.Print("talentDataMgr");
		A.TalentInfo td = MainDataManager.GetSpecialCharManager().B(selectedUnit.TALENT_IDX);
		A.KR.B(TalentIconSprite, TalentLevelSprite, selectedUnit.TALENT_IDX);		
		
		// TALENT_IDX 0 hides the talent block and shows the translated no-talent text, and td is
		// read only in the other branch.
		if(selectedUnit.TALENT_IDX == 0){
			TalentInfo.SetActive(false);
			if(TalentName != null){
				TalentName.text = GameCore.Localizer.Translate("재능없음");
			}
		} else {
			TalentInfo.SetActive(true);
			if(TalentName != null){
				TalentName.text = td.TALENT_NAME;
			}
			
			if(TalentLevel != null){
				// At or above TALENT_MAX_LV the maximum is written directly. Below it, TALENT_LV
				// goes to the NumberSpinner through BeInterpolatedTo.
				if(td.TALENT_MAX_LV <= selectedUnit.TALENT_LV){
					TalentLevel.text = td.TALENT_MAX_LV.ToString();
				} else {
					TalentLevel.GetComponent<NumberSpinner>().BeInterpolatedTo(selectedUnit.TALENT_LV);
				}
			}
		}
	}
	
	void setJobInfo(UnitInfo selectedUnit){
		A.XNB sd = MainDataManager.GetCharManager().B(selectedUnit.ACTIVE_SKILL_IDX);
		// A SKILL_IDX of 0 in the looked-up record hides the skill block and shows the translated
		// no-skill text.
		if(sd.SKILL_IDX == 0){
			JobInfo.SetActive(false);
			if(JobSkillName != null){
				JobSkillName.text = GameCore.Localizer.Translate("기술없음");
			}
		} else {
			JobInfo.SetActive(true);
			if(JobSkillName != null){
				JobSkillName.text = sd.SKILL_NAME;
			}
			if(JobSkillLevel != null){
				JobSkillLevel.text = selectedUnit.ACTIVE_SKILL_LV + "";
			}
			if(JobSkillExpPercent != null){
				JobSkillExpPercent.text = string.Empty;
			}
			if(JobSkillExpSlider != null){
				JobSkillExpSlider.sliderValue = 0.0f;
			}
		}
	}

	
	private void setPositionChange(){
	}

	/// <summary>
	/// Values under 10 get a leading zero: 7 gives 07 and 12 gives 12. Negatives also count as
	/// under 10, so -3 gives 0-3.
	/// </summary>
	public string form(int f) {
		if(f < 10){
			return "0"+f;
		}
		return f+"";
	}

	public void showTalentInfo(){
		talentInfoPopup.SetActive(true);
		talentInfoPopup.SendMessage("setTalentInfo2", selectedUnit);
	}

	public void showSkillInfo(){
		skillInfoPopup.SetActive(true);
		skillInfoPopup.SendMessage("setSkillInfo2", selectedUnit);
	}

	void showAwakenSkill(){
	}
	void showHeroItem(){
	}
}
