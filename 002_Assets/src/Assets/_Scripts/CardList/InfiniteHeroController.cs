/*
 * Shows one team slot that holds a hero or is empty. setUnit with a unit fills the portrait, level
 * label, rank bar and frame. With null it hides the portrait and the info layer and sets the frame
 * to "BoxLine". selectUnit passes the slot's unit sequence to the grandparent transform only when
 * a unit is present. showEffect spawns the effect prefab as a child.
 */
using UnityEngine;

public class InfiniteHeroController : MonoBehaviour {

	public UISprite HeroIconSprite;
	public GameObject HeroInfoLayer;

	
	public UILabel LVLabel;
	public UISlider RankSlider;
	public UISprite FrameSprite;

	UnitInfo unit;

	public void setUnit(UnitInfo unit){

		this.unit = unit;

		if(unit != null)
		{
			this.HeroIconSprite.gameObject.SetActive(true);
			this.HeroIconSprite.spriteName = unit.SPRITE_NAME;

			if(HeroInfoLayer != null)
			{
				HeroInfoLayer.SetActive(true);
				LVLabel.text = unit.LEVEL+(unit.BUILDUP_PT > 0 ? "[00c8ff]+"+unit.BUILDUP_PT+"[-]" : string.Empty);
				// This slider fills over seven ranks, so rank 7 gives 1.0 and rank 3 gives about
				// 0.43.
				this.RankSlider.sliderValue = (float)unit.RANK / 7.0f;
			}
			A.SR.C(FrameSprite, unit);
			A.SR.B(RankSlider, unit);
		}
		else
		{
			
			this.HeroIconSprite.gameObject.SetActive(false);
			
			if(HeroInfoLayer != null)
			{
				HeroInfoLayer.SetActive(false);
			}
			if(FrameSprite != null)
			{
				FrameSprite.spriteName = "BoxLine";
			}
		}
	}
	
	
	
	/// <summary>
	/// An empty slot reports 0 as its sequence.
	/// </summary>
	public long getUnitSeq(){
		if(unit == null)
		{
			return 0;
		}
		return unit.UNIT_SEQ;
	}
	
	void selectUnit(){
		if(unit != null)
		{
			base.gameObject.transform.parent.parent.SendMessage("selectUnit", getUnitSeq());
		}
	}

	public void showHeroInfo(){
		// Reads the hero index, rank and job from unit, so a unit must be set first.
		MainViewController.RewardInfo(new A.RewardInfo(){REWARD_TYPE="HERO", REWARD_VALUE=unit.HERO_IDX, REWARD_CNT = unit.RANK, JOB_IDX = unit.JOB_IDX});
	}

	public GameObject EffectPrefab;

	public void showEffect(){
		if(EffectPrefab == null)
		{
			return;
		}
		GameObject clone = (GameObject)GameObject.Instantiate(EffectPrefab);
		clone.transform.parent = base.gameObject.transform;
		// The clone is parented first, so the -100 offset is along the slot's local z axis.
		clone.transform.localPosition = new Vector3(0,0,-100);
		clone.SetActive(true);
	}
}
