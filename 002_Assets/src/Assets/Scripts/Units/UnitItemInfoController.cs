/*
 * Shows one hero's row in an item list: team mark, head sprite, level, rank bar, job icon and
 * build-up points, plus two slot pointers that the list turns on and off together. The UnitInfo is
 * kept so that unitUpdate can reload fresh data by UNIT_SEQ. It subscribes to UNIT_ITEM_MANAGE
 * with a handler that does nothing.
 */
using UnityEngine;
using A;

public class UnitItemInfoController : MonoBehaviour
{
	public EquipSlotController slot1Controller;
	public EquipSlotController slot2Controller;

	public HeroItemSlotController heroItemSlotController;
	
	public GameObject slot1Pointer;
	public GameObject slot2Pointer;
	
	public GameObject teamCheckLayer;
	public UISprite heroHeadSprite;
	public UILabel levelLabel;
	public UISlider rankSlider;
	public UISprite jobIconSprite;

	public GameObject compoundLayer;
	public UILabel compoundPTLabel;



	private UnitInfo unit;

	// Use this for initialization
	void Start () {
		
		MainDataManager.instance.Subscribe(DataObserver.Type.UNIT_ITEM_MANAGE, this.gameObject, doneUpdate);

	}

	public void setUnit(UnitInfo unit) {
		this.unit = unit;

		// Pointers are cleared on every fill, so a refreshed row starts unselected.
		slot1Pointer.SetActive(false);
		slot2Pointer.SetActive(false);
		
		teamCheckLayer.SetActive((unit.ATTACK_TEAM==1));
		heroHeadSprite.spriteName = unit.SPRITE_NAME;
		levelLabel.text = unit.LEVEL.ToString();
		rankSlider.sliderValue = (float)unit.RANK/7f;
		A.KR.B(jobIconSprite, unit.JOB_TYPE);

		// The label is set even when the layer is hidden; 0 points gives "+0" behind an inactive
		// layer.
		compoundLayer.SetActive((unit.BUILDUP_PT > 0));
		compoundPTLabel.text = "+"+unit.BUILDUP_PT.ToString();
	}
	
	public void endPointer() {
		slot1Pointer.SetActive(false);
		slot2Pointer.SetActive(false);
	}
	
	public void setSelectView() {

		slot1Pointer.SetActive(true);
		slot2Pointer.SetActive(true);
		
	}

	public void setHeroItem() {
	}


	public void doneUpdate() {
	}

	public void unitUpdate () {
		// unit is null until setUnit runs, so this must come after it.
		setUnit (MainDataManager.instance.getUnitInfo (unit.UNIT_SEQ));
	}

	private void clearBeforeUnitItem(UserItem newItem) {
	}

}
