/*
 * Fills a hero detail panel from a KNB record with the hero's name, rank slider, rarity frame, job
 * icon and name, talents, a fresh portrait and drop locations. Talents and portrait are fed a
 * temporary UnitInfo built from the hero's starting job, skill and level. The job-change layer
 * helpers reuse the stored hero.
 */
using A;
using UnityEngine;

public class HeroInfoController : MonoBehaviour
{

	public UILabel HeroNameLabel;
	public UISprite BGSprite;
	public Table JobTable;
	public UISprite JobIconSprite;
	public UILabel JobNameLabel;
	public GameObject UnitLayer;
	public UISlider RankSlider;
	public UnitSkillInfoController TalentInfoController;
	public DropLocationController DropCtrl;
	public GameObject JobChangeLayer;

	KNB hero;

	public void setHero(KNB hero)
	{
		this.hero = hero;

		HeroNameLabel.text = hero.HERO_NAME;
		RankSlider.sliderValue = hero.RANK / 7.0f;

		if (hero.RARE > 1)
		{
			// Rarity 3 selects "BoxLine_2_Rare3"; rarity 1 or lower uses the plain frame.
			BGSprite.spriteName = "BoxLine_2_Rare" + hero.RARE;
		}
		else {
			BGSprite.spriteName = "BoxLine_2";
		}

		A.KR.B(JobIconSprite, hero.JobType);
		JobNameLabel.text = hero.JobName;

		JobTable.repositionNow = true;

		UnitInfo ui = new UnitInfo();
		ui.HERO_IDX = hero.HERO_IDX;
		ui.RANK = hero.RANK;
		ui.JOB_IDX = hero.START_JOB_IDX;
		ui.ACTIVE_SKILL_IDX = hero.ActiveSkillIdx;
		ui.LEVEL = hero.START_LV;

		this.TalentInfoController.setTalent(ui);

		// Old portraits are cleared first so repeated setHero calls do not stack them.
		ZH.NGUITools.DestroyChildren(UnitLayer);
		HeroPortraitController hpc = UIManager.setCharSprite(ui, UnitLayer, true, new Vector3(100, 100, 1), new Vector3(0, -80, 0));
		DropCtrl.setData("HERO", hero.HERO_IDX);

	}

	private void setJobChangLayer()
	{
		// Both preferences are written before startLoad is sent, so they are already saved when
		// the layer loads.
		PlayerPrefs.SetString("JOB_CHANGE_TYPE", "HERO");
		PlayerPrefs.SetInt("JOB_CHANGE_HERO", hero.HERO_IDX);

		JobChangeLayer.SetActive(true);
		JobChangeLayer.SendMessage("startLoad");
	}

	private void closeJobChangLayer()
	{
		if (!this.gameObject.activeSelf)
		{
			return;
		}
		JobChangeLayer.SetActive(false);
	}
}
