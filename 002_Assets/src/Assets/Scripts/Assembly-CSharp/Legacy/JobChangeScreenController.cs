/*
 * Builds a before-and-after summary of a job change. Two unit models are shown: one is the given
 * unit and the other has the new job index. The four stats appear both as current values and as
 * projected values. Each projected stat shifts the base stat by the difference between the new
 * job's bonus and the old job's bonus. The icon, name, description and skills all come from the
 * new job. One setUnit call fills the screen, and closeScreen destroys the whole screen object.
 */
using UnityEngine;
using A;

public class JobChangeScreenController : MonoBehaviour {
	
	public GameObject unit1Layer;
	public GameObject unit2Layer;
	public UILabel prevStrengthLabel;
	public UILabel prevStaminaLabel;
	public UILabel prevIntelligenceLabel;
	public UILabel prevAgilityLabel;
	public UILabel nextStrengthLabel;
	public UILabel nextStaminaLabel;
	public UILabel nextIntelligenceLabel;
	public UILabel nextAgilityLabel;
	
	
	public UISprite jobIconSprite;
	public UILabel jobNameLabel;
	public Table jobInfoTable;
	public UILabel jobDescLabel;
	public UILabel ActiveSkillNameLabel;
	public UISprite ActiveSkillIconSprite;
	public UILabel PassiveSkillNameLabel;
	public UISprite PassiveSkillIconSprite;
	public UISlider rankSlider;
	public UILabel nameLabel;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void setUnit(UnitInfo unit, int jobIdx) {
		
		// unit2 gets the new job index while unit keeps its own, so the two models differ by job.
		UnitInfo unit2 = new UnitInfo();
		MainDataManager.GetBattleManager().C(unit2, unit);
		unit2.JOB_IDX = jobIdx;
		HL heroInfoUnit1 = SR.B(unit, unit1Layer, true);
		HL heroInfoUnit2 = SR.B(unit2, unit2Layer, true);

		prevStaminaLabel.text = unit.STAMINA.ToString();
		prevStrengthLabel.text = unit.STRENGTH.ToString();
		prevIntelligenceLabel.text = unit.INTELLIGENCE.ToString();
		prevAgilityLabel.text = unit.AGILITY.ToString();
		
		SNB jobData = MainDataManager.GetCharManager().gey(unit.JOB_IDX);
		SNB nextJobData = MainDataManager.GetCharManager().gey(jobIdx);
		
		// Example: stamina 50, a current job bonus of 10 and a new job bonus of 14 show 50 + (14 -
		// 10) = 54. A new job with a smaller bonus lowers the value.
		nextStaminaLabel.text = (unit.STAMINA + (nextJobData.JOB_STAMINA - jobData.JOB_STAMINA)).ToString();
		nextStrengthLabel.text = (unit.STRENGTH + (nextJobData.JOB_STRENGTH - jobData.JOB_STRENGTH)).ToString();
		nextIntelligenceLabel.text = (unit.INTELLIGENCE + (nextJobData.JOB_INTELLIGENCE - jobData.JOB_INTELLIGENCE)).ToString();
		nextAgilityLabel.text = (unit.AGILITY + (nextJobData.JOB_AGILITY - jobData.JOB_AGILITY)).ToString();
		

		
		KR.B(jobIconSprite, nextJobData.JOB_TYPE);
		jobNameLabel.text = nextJobData.JOB_NAME;
		jobDescLabel.text = nextJobData.DESCRIPTION;
		
		SR.B(rankSlider, unit);
		// Rank is mapped onto the slider's 0..1 range by dividing by 7, so rank 7 fills the slider
		// and rank 3 gives about 0.43.
		rankSlider.sliderValue = (float)unit.RANK / 7;
		nameLabel.text = unit.HERO_NAME;
		
		XNB activeSkill = MainDataManager.GetCharManager().B(nextJobData.ACTIVE_SKILL_IDX);
		KR.B(ActiveSkillIconSprite, activeSkill, unit.JOB_TYPE);
		ActiveSkillNameLabel.text = activeSkill.SKILL_NAME;
		
		XNB passiveSkill = MainDataManager.GetCharManager().C(nextJobData.PASSIVE_SKILL_IDX);
		KR.B(PassiveSkillIconSprite, passiveSkill, unit.JOB_TYPE);
		PassiveSkillNameLabel.text = passiveSkill.SKILL_NAME;
		
	}
	
	public void closeScreen() {
		Destroy(gameObject);
	}
}
