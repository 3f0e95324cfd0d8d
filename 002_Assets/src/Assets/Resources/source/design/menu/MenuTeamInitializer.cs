/*
 * Handles team screen messages: it resets the filter checkboxes, opens info panels and toggles the
 * position change mode of attackController. Each info method activates its panel first and then
 * sends it the unit or hero by message.
 */
using A;
using UnityEngine;

public class MenuTeamInitializer : MonoBehaviour
{
	public AttackUnitListController attackController;
	public GameObject UnitListLayer;
	public GameObject MonsterListLayer;
	public GameObject LockedHeroListLayer;
	public GameObject MonsterInfoLayer;
	public GameObject GrowInfoLayer;
	public GameObject MyHeroInfoLayer;
	public GameObject HeroInfoLayer;
	public UICheckbox UnitTabButton;
	public UIPopupList HeroSort1;
	public UIPopupList HeroSort2;
	public UIPopupList MonsterSort1;
	public UIPopupList MonsterSort2;
	public UIPopupList NotSort1;
	public UIPopupList NotSort2;
	public UICheckbox HeroTypeAllCheckbox;
	public UICheckbox HeroRareAllCheckbox;

	void initTeamLayer()
	{
		this.HeroTypeAllCheckbox.isChecked = true;
		// HeroRareAllCheckbox may be unassigned and is null-checked; HeroTypeAllCheckbox must be
		// assigned.
		bool flag = this.HeroRareAllCheckbox != null;
		if (flag)
		{
			this.HeroRareAllCheckbox.isChecked = true;
		}
	}

	private void setUnitList()
	{
	}

	private void setMonsterList()
	{
	}

	private void setLockedHeroList()
	{
	}

	private void showMonsterInfo(UnitInfo monster)
	{
		this.MonsterInfoLayer.SetActive(true);
		this.MonsterInfoLayer.SendMessage("setUnit", monster);
	}

	private void showGrowInfo(UnitInfo monster)
	{
		this.GrowInfoLayer.SetActive(true);
		this.GrowInfoLayer.SendMessage("setUnit", monster);
	}

	private void showOwnHeroInfo(UnitInfo unit)
	{
		this.MyHeroInfoLayer.SetActive(true);
		this.MyHeroInfoLayer.SendMessage("setUnitFromCard", unit);
	}

	private void showNotOwnHeroInfo(A.KNB hero)
	{
		this.HeroInfoLayer.SetActive(true);
		this.HeroInfoLayer.SendMessage("setHero", hero);
	}

	private void setTeamPositionChangeMode()
	{
		GameLog.Print("setTeamPositionChangeMode");
		// Hides the own-hero panel before entering change mode.
		this.MyHeroInfoLayer.SetActive(false);
		this.attackController.setTeamPositionChangeMode();
	}

	private void endChangeMode()
	{
		// Leaving change mode turns off the position marker on each member of attackController.
		foreach (TeamUnitController member in this.attackController.members)
		{
			member.setPositionMarker(false);
		}
	}
}
