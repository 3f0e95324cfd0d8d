/*
 * Compares a hero before and after a rank-up each time the screen is enabled. setRankupInfo
 * fetches the ranked-up unit through gll and glv. It then builds a second UnitInfo one rank lower
 * with the same job and hero. Finally it fills the previous and next columns with the rank, four
 * stats and the unit image.
 */
using UnityEngine;

public class CompoundRankUpScreenController : MonoBehaviour {

	public UILabel HeroNameLabel;
	
	public UISlider PrevRankSlider;
	public UILabel PrevStaminaLabel;
	public UILabel PrevStrengthLabel;
	public UILabel PrevIntelligenceLabel;
	public UILabel PrevAgilityLabel;
	public GameObject PrevUnitLayer;
	
	public UISlider NextRankSlider;
	public UILabel NextStaminaLabel;
	public UILabel NextStrengthLabel;
	public UILabel NextIntelligenceLabel;
	public UILabel NextAgilityLabel;
	public GameObject NextUnitLayer;
	
	public UILabel JobChangeDescLabel;
	public UILabel ItemDescLabel;
	

	public UISprite ActiveSkillSprite;
	public UISprite PassiveSkillSprite;


	void OnEnable ()
	{
		setRankupInfo();
	}
	// Use this for initialization
	public void setRankupInfo () {
		long unit_seq = MainDataManager.GetBattleManager().gll();
		
		UnitInfo rankup_unit = MainDataManager.GetBattleManager().glv(unit_seq);

		// Only RANK, JOB_IDX, BUILDUP_PT and HERO_IDX are set here; the stats shown for the
		// previous column are read back from this object.
		UnitInfo pre_unit = new UnitInfo();
		pre_unit.RANK = rankup_unit.RANK - 1;
		pre_unit.JOB_IDX = rankup_unit.JOB_IDX;
		pre_unit.BUILDUP_PT = 5;
		pre_unit.HERO_IDX = rankup_unit.HERO_IDX;
	
		HeroNameLabel.text = rankup_unit.HERO_NAME;
		
		A.SR.B(PrevRankSlider, pre_unit);
		// The rank bar fills in sevenths, so rank 6 gives about 0.857.
		PrevRankSlider.sliderValue = pre_unit.RANK/7.0f;
		
		PrevStaminaLabel.text = pre_unit.STAMINA.ToString();
		PrevStrengthLabel.text = pre_unit.STRENGTH.ToString();
		PrevIntelligenceLabel.text = pre_unit.INTELLIGENCE.ToString();
		PrevAgilityLabel.text = pre_unit.AGILITY.ToString();
		A.HL pre_image = A.SR.B(pre_unit, PrevUnitLayer, true);
		
		
		A.SR.B(NextRankSlider, rankup_unit);
		NextRankSlider.sliderValue = rankup_unit.RANK/7.0f;
		
		NextStaminaLabel.text = rankup_unit.STAMINA.ToString();
		NextStrengthLabel.text = rankup_unit.STRENGTH.ToString();
		NextIntelligenceLabel.text = rankup_unit.INTELLIGENCE.ToString();
		NextAgilityLabel.text = rankup_unit.AGILITY.ToString();
		A.HL next_image = A.SR.B(rankup_unit, NextUnitLayer, true);

		ItemDescLabel.text = GameCore.Localizer.Translate("_RANK_★ 장비 착용 가능").Replace("_RANK_", rankup_unit.RANK.ToString());
	
		// Ranks 2, 4 and 6 unlock job tiers 2, 3 and 4. Any other rank leaves 0, which hides the
		// label even though its text is still set.
		int tier_option = 0;
		if (rankup_unit.RANK == 6) {
			tier_option = 4;
		}
		else if (rankup_unit.RANK == 4) {
			tier_option = 3;
		}
		else if (rankup_unit.RANK == 2) {
			tier_option = 2;
		}
		JobChangeDescLabel.gameObject.SetActive(tier_option > 0);
		JobChangeDescLabel.text = GameCore.Localizer.Translate("_TIER_차 직업 전직 가능").Replace("_TIER_", tier_option.ToString());

	}

	void closeScreen()
	{
		Destroy(gameObject);
	}
}
