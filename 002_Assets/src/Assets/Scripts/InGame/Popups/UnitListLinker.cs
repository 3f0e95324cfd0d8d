/*
 * Lets a screen use a MainUnitListController. setLink moves the controller's panel under
 * gridParent, resets its order and hero-type filter to 0, sets up scrolling, and registers this
 * linker with it. Most other methods forward straight to the controller. The visibility helpers
 * filter the controller's slots by fields of each slot's unit, and onSelect passes a slot to the
 * callback given to setOnSelect.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitListLinker : MonoBehaviour {
	public MainUnitListController mainUnitListController;

	public GameObject gridParent;

	/// <summary>
	/// Passed to the controller in setLink to set its unit info button.
	/// </summary>
	public bool infoBtn = false;

	public delegate void _funcOnSelect(MemberSlotController msc);

	private _funcOnSelect _onSelect;


	void OnEnable () {
	}

	void OnDisable () {
	}

	public void setLink(){
		mainUnitListController.setUnitInfoBtn (infoBtn);

		GameObject panel = mainUnitListController.getPanelLayer();
		panel.transform.parent = gridParent.transform;
		panel.SetActive (true);

		// The order and filter are reapplied only when they are not already 0.
		if(mainUnitListController.orderIdx!=0){
			mainUnitListController.orderIdx = 0;
			mainUnitListController.applyOrder ();
		}
		if(mainUnitListController.showHeroType!=0){
			mainUnitListController.showHeroType = 0;
			mainUnitListController.applyShowHeroType ();
		}
		mainUnitListController.initScrollBar ();
		mainUnitListController.setLinker (this);
	}


	public void setHorizontalScrollBar(UIScrollBar scrollBar){
		mainUnitListController.setHorizontalScrollBar(scrollBar);
	}


	public List<SlotController> getSlotControllers(){
		return  mainUnitListController.getSlotControllers();
	}

	/// <summary>
	/// With release true, a slot is hidden when its unit has ATTACK_TEAM 1 or matches seq, which
	/// defaults to 0. With release false, every slot is shown.
	/// </summary>
	public void setVisibleSleep(bool release, long seq = 0){
		List<SlotController> unitSlots = mainUnitListController.getSlotControllers();
		foreach(SlotController unitSlot in unitSlots){
			if(release){
				unitSlot.setVisible(unitSlot.getMyUnit().ATTACK_TEAM!=1 && !(unitSlot.getMyUnit().UNIT_SEQ==seq));
			}else{
				unitSlot.setVisible(true);
			}
		}
	}

	/// <summary>
	/// Keeps visible only units that are not on attack team 1, are not the unit with seq, share its
	/// RANK, and have LEVEL at least HERO_LV_MAX. Example: for a selected rank-3 unit, another
	/// rank-3 unit at level 30 of 30 shows, and at level 29 it hides.
	/// </summary>
	public void setActiveUnitRank(long seq){
		UnitInfo selU = MainDataManager.instance.getUnitInfo (seq);

		List<SlotController> unitSlots = mainUnitListController.getSlotControllers();
		foreach(SlotController unitSlot in unitSlots){
			unitSlot.setVisible(unitSlot.getMyUnit().ATTACK_TEAM!=1 && 
			                    unitSlot.getMyUnit().UNIT_SEQ!=seq && 
			                    unitSlot.getMyUnit().RANK==selU.RANK && 
			                    unitSlot.getMyUnit().HERO_LV_MAX<=unitSlot.getMyUnit().LEVEL);
		}
	}

	public void setOnSelect(_funcOnSelect _fs) {
		_onSelect = _fs;
	}

	/// <summary>
	/// setOnSelect must be called first. With no callback stored, this call throws a
	/// NullReferenceException.
	/// </summary>
	public void onSelect(MemberSlotController msc){
		_onSelect (msc);
	}


	public void OnHeroTypeChange(string idx){
		mainUnitListController.OnHeroTypeChange(idx);
	}
	public void OnOrderChange(string idx){
		mainUnitListController.OnOrderChange(idx);
	}

	public void setFocusOnIdx(SlotController sc){
		mainUnitListController.setFocus (sc);
	}

	public void setGridInfo(float cellHeight, float cellWidth, int maxPerLine, UIGrid.Arrangement arrangement){
		mainUnitListController.setGridInfo (cellHeight, cellWidth, maxPerLine, arrangement);
	}

	public void setRepositionSlotInfo(UIDrawCall.Clipping clipping, Vector2 clipSize, Vector4 clipOffset, 
	                                  Vector3 springPanel, Vector3 scroll){
		mainUnitListController.setRepositionSlotInfo (clipping, clipSize, clipOffset, springPanel, scroll);
		
	}

	public void setFirstSlotFocus(){
		mainUnitListController.setFirstSlotFocus ();
	}

	public List<UnitInfo> getSelectedUnits(){
		return mainUnitListController.getSelectedUnits ();
	}

	public void repositionSlot () {
		mainUnitListController.repositionSlot ();
	}

	/// <summary>
	/// The hero type is stored and applied before the order is stored and applied.
	/// </summary>
	public void setSortSelect(string heroType, string order){
		mainUnitListController.setShowHeroTypeValue (heroType);
		mainUnitListController.applyShowHeroType ();
		mainUnitListController.setOrderIdxValue (order);
		mainUnitListController.applyOrder ();
	}
}
