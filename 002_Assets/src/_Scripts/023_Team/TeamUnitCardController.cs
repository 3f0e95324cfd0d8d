/*
 * Draws one team position card: rarity frame, job, name, level, rank bar, job icon, hero sprite
 * and a buildup bonus. With no unit it shows a half-transparent empty frame instead. setUnit is
 * the entry point, and clear passes null before setting the empty frame. getMyUnit and
 * selectMember substitute a placeholder UnitInfo carrying only POSITION for an empty slot, so
 * callers can still target the position.
 */
using System;
using UnityEngine;

public class TeamUnitCardController : MonoBehaviour
{
	public UISprite HeroRareSprite;

	public UILabel jobLabel;

	public UILabel levelLabel;

	public UILabel nameLabel;

	public GameObject unitLayer;

	public UISlider rankSlider;

	public UISprite jobIconSprite;

	public UILabel BuildupPtLabel;

	public GameObject BuildupPtLayer;

	public UISprite HeroSprite;

	public GameObject DisplayLayer;

	public UnitInfo myUnit;

	private GameObject n;

	private int position;

	private string positionIndex = string.Empty;

	private void Start()
	{
	}

	private void OnEnable()
	{
		this.makeUnit();
	}

	private void OnDisable()
	{
		this.delUnit();
	}

	public void clear()
	{
		// Keeps the position stored by the last setUnit.
		this.setUnit(null, this.position);
		this.HeroRareSprite.spriteName = "BoxLine_4";
		this.HeroRareSprite.alpha = 0.5f;
	}

	public void clear(int position)
	{
		this.setUnit(null, position);
		this.HeroRareSprite.spriteName = "BoxLine_4";
		this.HeroRareSprite.alpha = 0.5f;
	}

	public void setUnit(UnitInfo unit, int pos)
	{
		this.myUnit = unit;
		// The object held in n is destroyed on every reassignment, including assignments of null.
		UnityEngine.Object.Destroy(this.n);
		this.n = null;
		this.position = pos;
		if (unit != null)
		{
			this.setUnitInfo();
		}
		if (unit != null)
		{
			this.DisplayLayer.SetActive(true);
		}
		else
		{
			this.DisplayLayer.SetActive(false);
		}
	}

	private void setUnitInfo()
	{
		// RARE above 1 picks a numbered frame, so RARE 3 gives "BoxLine_2_Rare3"; 1 or below uses
		// the plain frame.
		if (this.myUnit.HERO.RARE > 1)
		{
			this.HeroRareSprite.spriteName = "BoxLine_2_Rare" + this.myUnit.HERO.RARE;
			this.HeroRareSprite.alpha = 1f;
		}
		else
		{
			this.HeroRareSprite.spriteName = "BoxLine_2";
			this.HeroRareSprite.alpha = 1f;
		}
		this.jobLabel.text = this.myUnit.JOB_NAME;
		this.nameLabel.text = this.myUnit.HERO_NAME;
		this.levelLabel.text = this.myUnit.LEVEL.ToString();
		// Maps RANK onto the slider's 0 to 1 range by dividing by 6, so rank 3 fills half the bar.
		this.rankSlider.sliderValue = (float)this.myUnit.RANK / 6f;
		A.KR.B(this.jobIconSprite, this.myUnit.JOB_TYPE);
		this.HeroSprite.spriteName = this.myUnit.SPRITE_NAME;
		this.setCompoundInfo();
		this.makeUnit();
	}

	public void delUnit()
	{
		if (this.n == null)
		{
			return;
		}
		UnityEngine.Object.Destroy(this.n);
		this.n = null;
	}

	public void makeUnit()
	{
	}

	public UnitInfo getMyUnit()
	{
		if (this.myUnit == null)
		{
			// A fresh placeholder with only POSITION set is returned for an empty slot, never
			// null.
			return new UnitInfo
			{
				POSITION = this.position
			};
		}
		return this.myUnit;
	}

	public void click()
	{
	}

	public void setCompoundInfo()
	{
		if (this.BuildupPtLayer == null)
		{
			return;
		}
		// BUILDUP_PT is a long, and only positive values show as "+n".
		if (this.myUnit.BUILDUP_PT > 0L)
		{
			this.BuildupPtLabel.text = "+" + this.myUnit.BUILDUP_PT;
			this.BuildupPtLayer.SetActive(true);
		}
		else
		{
			this.BuildupPtLayer.SetActive(false);
		}
	}

	public void pressMember()
	{
		// For JOB_TYPE 10, D receives 0 instead of UNIT_SEQ; myUnit must be non-null here.
		if (this.myUnit.JOB_TYPE == 10)
		{
			MainDataManager.GetBattleManager().D(0L);
		}
		else
		{
			MainDataManager.GetBattleManager().D(this.myUnit.UNIT_SEQ);
		}
	}

	public void showDetail()
	{
		MainDataManager.GetBattleManager().E(this.myUnit.UNIT_SEQ);
	}

	private void selectMember()
	{
		// An active sibling SELECT_POSITION switches modes: the unit from glm and this slot, or a
		// placeholder with POSITION, go to O. Otherwise a filled slot sends showOwnHeroInfo to the
		// object named 04_Team.
		if (base.gameObject.transform.parent.FindChild("SELECT_POSITION").gameObject.activeSelf)
		{
			UnitInfo selectUnitInfo = MainDataManager.GetBattleManager().glm();
			UnitInfo unitInfo = this.myUnit;
			if (unitInfo == null)
			{
				unitInfo = new UnitInfo();
				unitInfo.POSITION = this.position;
			}
			MainDataManager.GetBattleManager().O(selectUnitInfo, unitInfo);
		}
		else if (this.myUnit != null)
		{
			GameObject.Find("04_Team").SendMessage("showOwnHeroInfo", this.myUnit);
		}
	}

	public void setJobChangeMark()
	{
	}
}
