/*
 * Runs the tab bar of a unit's detail screen. setTabStatus stores the unit and marks the level-up,
 * build-up, rank-up and job tabs with a green or dimmed plus icon, depending on whether that
 * action is possible now. The tab handlers check the same conditions. When a check fails they show
 * a toast and re-check the previously selected tab, which undoes the click in the radio group;
 * otherwise they remember the new tab and call setLayer. setTabStatus and initTab must both run
 * before any handler, since the handlers read unit and selectedTabLayer.
 */
using A;
using UnityEngine;
using JOB = A.SNB;

public class HeroInfoTabController : MonoBehaviour
{

	public GameObject InfoTabLayer;
	public GameObject LevelUpTabLayer;
	public GameObject BuildUpTabLayer;
	public GameObject RankUpTabLayer;
	public GameObject AwakeTabLayer;
	public GameObject JobTabLayer;

	public UISprite LevelUpStatusIconSprite;
	public UISprite BuildUpStatusIconSprite;
	public UISprite RankUpStatusSprite;
	public UISprite AwakeStatusSprite;
	public UISprite JobStatusSprite;

	public GameObject InfoLayer;
	public GameObject LevelUpLayer;
	public GameObject BuildUpLayer;
	public GameObject RankUpLayer;
	public GameObject AwakeLayer;
	public GameObject JobLayer;

	private UnitInfo unit;

	/// <summary>
	/// Tab to restore when a switch is refused; initTab and each successful switch update it.
	/// </summary>
	private GameObject selectedTabLayer;

	public void setTabStatus(UnitInfo unit)
	{
		this.unit = unit;

		setLevelupStatusInfo();
		setBuildupStatusInfo();
		setRankUpStatusInfo();
		setJobStatusInfo();
	}


	public void initTab()
	{

		setLayer(InfoLayer);
		selectedTabLayer = InfoTabLayer;
		InfoTabLayer.GetComponent<UICheckbox>().isChecked = true;

	}


	private void setLevelupStatusInfo()
	{
		int gold = MainDataManager.instance.getUserInfo().GOLD;
		// Dimmed at the level cap; below it, green only while the player holds any gold.
		if (unit.LEVEL >= unit.HERO.HERO_LV_MAX)
		{
			LevelUpStatusIconSprite.spriteName = "Icon_Plus_Mini_Dimed";
		}
		else if (gold != 0)
		{
			LevelUpStatusIconSprite.spriteName = "Icon_Plus_Mini_Green";
		}
		else {
			LevelUpStatusIconSprite.spriteName = "Icon_Plus_Mini_Dimed";
		}
	}

	private void setBuildupStatusInfo()
	{
		// Green only when build-up points are below the maximum and gmb() reports at least one
		// material hero.
		if (unit.BUILDUP_PT < unit.BUILDUP_PT_MAX)
		{
			int sameHero = MainDataManager.GetBattleManager().gmb();


			if (sameHero > 0)
			{
				BuildUpStatusIconSprite.spriteName = "Icon_Plus_Mini_Green";
			}
			else {
				BuildUpStatusIconSprite.spriteName = "Icon_Plus_Mini_Dimed";
			}

		}
		else {
			BuildUpStatusIconSprite.spriteName = "Icon_Plus_Mini_Dimed";
		}
	}

	/// <summary>
	/// 전직 성장 작업 진행 가능 상태를, + mark로 보여 줍니다.
	/// </summary>
	private void setJobStatusInfo()
	{
		JOB job = unit.JOB;
		JOB next1 = MainDataManager.GetCharManager().gey(job.NEXT_JOB_1);
		JOB next2 = MainDataManager.GetCharManager().gey(job.NEXT_JOB_2);
		JOB next3 = MainDataManager.GetCharManager().gey(job.NEXT_JOB_3);

		// The three possible next jobs are tried in order. Any one whose rank, level and essence
		// requirements are all met turns the icon green, and a missing next job is skipped.
		if (next1 != null
			&& next1.REQUIRE_HERO_RANK <= unit.RANK
			&& next1.REQUIRE_HERO_LEVEL <= unit.LEVEL
			&& MainDataManager.GetEquipCharManager().gox(next1.REQUIRE_ESSENCE_IDX) >= next1.REQUIRE_ESSENCE_CNT)
		{
			JobStatusSprite.spriteName = "Icon_Plus_Mini_Green";
		}
		else if (next2 != null
		  && next2.REQUIRE_HERO_RANK <= unit.RANK
		  && next2.REQUIRE_HERO_LEVEL <= unit.LEVEL
		  && MainDataManager.GetEquipCharManager().gox(next2.REQUIRE_ESSENCE_IDX) >= next2.REQUIRE_ESSENCE_CNT)
		{
			JobStatusSprite.spriteName = "Icon_Plus_Mini_Green";
		}
		else if (next3 != null
		  && next3.REQUIRE_HERO_RANK <= unit.RANK
		  && next3.REQUIRE_HERO_LEVEL <= unit.LEVEL
		  && MainDataManager.GetEquipCharManager().gox(next3.REQUIRE_ESSENCE_IDX) >= next3.REQUIRE_ESSENCE_CNT)
		{
			JobStatusSprite.spriteName = "Icon_Plus_Mini_Green";
		}
		else
		{
			JobStatusSprite.spriteName = "Icon_Plus_Mini_Dimed";
		}
	}

	private void setRankUpStatusInfo()
	{
		if (unit.RANK >= MainDataManager.GetBattleManager().B())
		{
			RankUpStatusSprite.spriteName = "Icon_Plus_Mini_Dimed";
		}
		else if (unit.BUILDUP_PT == 5)
		{
			RankUpStatusSprite.spriteName = "Icon_Plus_Mini_Green";
		}
		else {
			RankUpStatusSprite.spriteName = "Icon_Plus_Mini_Dimed";
		}
	}

	private void setLayer(GameObject layer)
	{
		// Activates only the layer passed in and hides the rest; AwakeLayer is optional and may be
		// left unassigned.
		InfoLayer.SetActive(InfoLayer == layer);
		LevelUpLayer.SetActive(LevelUpLayer == layer);
		BuildUpLayer.SetActive(BuildUpLayer == layer);
		RankUpLayer.SetActive(RankUpLayer == layer);
		if (AwakeLayer != null)
		{
			AwakeLayer.SetActive(AwakeLayer == layer);
		}
		JobLayer.SetActive(JobLayer == layer);

		// Tells the parent whether the info page is now showing.
		this.gameObject.transform.parent.SendMessage("setInfoLayer", InfoLayer == layer);
	}

	public void setInfoLayer()
	{
		selectedTabLayer = InfoTabLayer;
		setLayer(InfoLayer);
		selectedTabLayer.GetComponent<UICheckbox>().isChecked = true;
	}

	public void setLevelUpLayer()
	{
		if (unit.LEVEL >= unit.HERO.HERO_LV_MAX)
		{
			MainViewController.ToastAlert(GameCore.Localizer.Translate("최대 성장 영웅입니다"));
			// Re-checking the current tab undoes the click, so the tab bar keeps matching the
			// visible layer.
			selectedTabLayer.GetComponent<UICheckbox>().isChecked = true;
			return;
		}

		int gold = MainDataManager.instance.getUserInfo().GOLD;
		if (gold == 0)
		{
			MainViewController.ToastAlert(GameCore.Localizer.Translate("성장재료를 모두 소비했습니다."));
			selectedTabLayer.GetComponent<UICheckbox>().isChecked = true;
			return;
		}

		selectedTabLayer = LevelUpTabLayer;
		setLayer(LevelUpLayer);
	}
	public void setBuildUpLayer()
	{
		if (unit.BUILDUP_PT >= unit.BUILDUP_PT_MAX)
		{
			MainViewController.ToastAlert(GameCore.Localizer.Translate("최대 강화 등급의 영웅입니다."));
			selectedTabLayer.GetComponent<UICheckbox>().isChecked = true;
			return;
		}

		int sameHero = MainDataManager.GetBattleManager().gmb();
		if (sameHero == 0)
		{
			MainViewController.ToastAlert(GameCore.Localizer.Translate("강화 재료 영웅이 없습니다."));
			selectedTabLayer.GetComponent<UICheckbox>().isChecked = true;
			return;
		}

		selectedTabLayer = BuildUpTabLayer;
		setLayer(BuildUpLayer);
	}

	public void setRankUpLayer()
	{
		if (unit.RANK >= MainDataManager.GetBattleManager().B())
		{
			MainViewController.ToastAlert(GameCore.Localizer.Translate("최대 진화 등급의 영웅입니다."));
			selectedTabLayer.GetComponent<UICheckbox>().isChecked = true;
			return;
		}

		selectedTabLayer = RankUpTabLayer;
		setLayer(RankUpLayer);
	}

	/// <summary>
	/// Opens without any precondition check, writing the UNIT job-change type before sending
	/// startLoad to the job layer.
	/// </summary>
	public void setJobLayer()
	{
		selectedTabLayer = JobTabLayer;
		setLayer(JobLayer);
		PlayerPrefs.SetString("JOB_CHANGE_TYPE", "UNIT");
		JobLayer.SendMessage("startLoad");
	}


}
