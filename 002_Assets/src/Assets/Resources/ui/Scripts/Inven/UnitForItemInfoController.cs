/*
 * Draws one unit's card in the item screen: portrait, rarity, rank bar, job icon, level, team
 * mark, build-up points and equip slots. setUnit reloads the unit through MainDataManager and
 * keeps the reloaded copy in the field that setItems and both select methods read. The labels are
 * drawn from the passed argument.
 */
using UnityEngine;

public class UnitForItemInfoController : MonoBehaviour {


	public UISprite HeroIconSprite;
	public UISprite HeroRareSprite;
	public UISlider RankSlider;
	public UISprite JobIconSprite;	
	public UILabel HeroLevelLabel;
	public GameObject TeamCheckLayer;	

	public GameObject BuildUpObj;
	public UILabel BuildUpPtLabel;

	public EquipSlotController Equip1Controller;
	public EquipSlotController Equip2Controller;
	public EquipSlotController Equip3Controller;
	public EquipSlotController Equip4Controller;
	public AccEquipSlotController Equip5Controller;
	public EquipSlotController Equip6Controller;

	UnitInfo unit;

	void setUnit(UnitInfo unit){
		this.unit = unit;
		
		MainDataManager.instance.reloadUnit(unit.UNIT_SEQ);
		this.unit = MainDataManager.instance.getUnitInfoFromUnitSeq(unit.UNIT_SEQ);
		
		HeroIconSprite.spriteName = unit.SPRITE_NAME;
		
		if(HeroRareSprite!=null)HeroRareSprite.spriteName = unit.HERO.G;
		
		
		A.SR.B(RankSlider, unit);
		// Rank is shown as a fraction of 6, so rank 3 gives a slider value of 0.5.
		RankSlider.sliderValue = (float)unit.RANK / 6f;
		
		
		A.KR.B(JobIconSprite, unit.JOB_TYPE);
		
		HeroLevelLabel.text = unit.LEVEL+"";
		
		// The team layer shows only when ATTACK_TEAM equals 1.
		TeamCheckLayer.SetActive((unit.ATTACK_TEAM==1));

		
		// The build-up badge appears only for a positive value, shown with a plus sign, for
		// example +3.
		if(unit.BUILDUP_PT>0){
			BuildUpObj.SetActive(true);
			BuildUpPtLabel.text = "+"+unit.BUILDUP_PT;
		}else{
			BuildUpObj.SetActive(false);
		}
		
		setItems();
		gameObject.name = unit.CARD_NAME(0);
	}

	/// <summary>
	/// Turns on the pointer of the slot whose number equals i and turns off the others. Slot 6 is
	/// not touched.
	/// </summary>
	void setTargetSlot(int i){
		Equip1Controller.setPointer(i==1);
		Equip2Controller.setPointer(i==2);
		Equip3Controller.setPointer(i==3);
		Equip4Controller.setPointer(i==4);
		Equip5Controller.setPointer(i==5);
	}
	
	void setItems(){
		// Each slot is skipped when it is not assigned. The fifth slot takes an accessory, and the
		// others take items.
		if(Equip1Controller!=null){
			Equip1Controller.setUserItem(unit);
		}
		if(Equip2Controller!=null){
			Equip2Controller.setUserItem(unit);
		}
		if(Equip3Controller!=null){
			Equip3Controller.setUserItem(unit);
		}
		if(Equip4Controller!=null){
			Equip4Controller.setUserItem(unit);
		}
		if(Equip5Controller!=null){
			Equip5Controller.setUserAccessory(unit);
		}
		if(Equip6Controller!=null){
			Equip6Controller.setUserItem(unit);
		}
	}
	
	void selectUnit(){
		GameObject.Find("06_01_Inventory/Right/Popup_EquipHero").SendMessage("selectUnit",unit.UNIT_SEQ);
	}
	
	void selectUnit2(){
		// Sends the message to the object three levels up the hierarchy instead of to a fixed
		// scene path.
		gameObject.transform.parent.parent.parent.gameObject.SendMessage("selectUnit",unit.UNIT_SEQ);
	}
}
