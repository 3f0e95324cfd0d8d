/*
 * Shows the player's unit list as a grid of slots and keeps it in step with MainDataManager's
 * HERO_LIST changes. Start subscribes and then builds the slots a few per frame. Later updates are
 * diffed by UNIT_SEQ, so existing slots are reused. The type filter and the order choice set the
 * shared fields showHeroType and orderIdx and are then applied to scList. repositionSlot lays out
 * the grid and restores the panel clipping values given to setRepositionSlotInfo. It also records
 * the first and last visible slots, which setFirstSlotFocus and getLastSlotController use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainUnitListController : UnitListController
{
	public GameObject panelListLayer;
	
	private MainDataManager unitDataMgr;
	
	private Vector2 clipSoftness = new Vector2(5,5);
	private UIDrawCall.Clipping clipping = UIDrawCall.Clipping.AlphaClip;
	/// <summary>
	/// Default clipping rectangle. setRepositionSlotInfo replaces it, and repositionSlot and
	/// setFocus read it back.
	/// </summary>
	private Vector4 clipRange = new Vector4(0, 0, 0, 250);
	private Vector3 panelPosition = new Vector3(0, 0, 0);
	/// <summary>
	/// An x of 1 makes setFocus scroll horizontally. Any other value makes it scroll vertically.
	/// </summary>
	private Vector3 dragPanelScale = new Vector3(1, 0, 0);
	
	/// <summary>
	/// 0 shows every slot. The values 1 to 5 keep only slots whose unit JOB_TYPE equals this value.
	/// </summary>
	public int showHeroType = 0;
	
	public int orderIdx = 0;
	
	private SlotController firstSlot = null;
	private SlotController lastSlot = null;
	
	private UnitListLinker linker;
	
	// Use this for initialization
	void Start ()
	{
		unitDataMgr = MainDataManager.instance;
		
		// The listener is registered before the first draw, so a HERO_LIST change after this point
		// reaches unitListUpdated.
		unitDataMgr.addListener (MainDataManager.ListenType.HERO_LIST, gameObject, unitListUpdated);
		drawSlot ();
	}
	
	private void drawSlot ()
	{
		setUnitList ();
	}

	private void setUnitList ()
	{
		// Old slots are cleared before the list is refetched, so calling this again does not stack
		// a second set of slots.
		clearUnits ();
		unitList = unitDataMgr.getUnitInfoList ();
		StartCoroutine (lateDraw(unitList));
	}
	
	IEnumerator lateDraw (List<UnitInfo> unitList)
	{
		for (int i = 0; i < unitList.Count; i ++) {
			UnitInfo u = unitList [i];
			
			makeMemberSlot (u, -1, true, selectSlot);
			
			// The loop pauses until the next frame whenever drawIndex is a multiple of 10, so a
			// long list is not built in a single frame.
			if (drawIndex % 10 == 0) {
				yield return 0;	// 10개씩 그린다.
			}
		}
	}

	public void setRepositionSlotInfo (UIDrawCall.Clipping clipping, Vector2 clipSoftness, Vector4 clipRange, Vector3 panelPosition, Vector3 dragPanelScale)
	{
		this.clipSoftness = clipSoftness;
		this.clipping = clipping;
		this.clipRange = clipRange;
		this.panelPosition = panelPosition;
		this.dragPanelScale = dragPanelScale;
		
		// The scale is applied to the draggable panel immediately. The clipping values only take
		// effect at the next repositionSlot.
		slotGrid.transform.parent.gameObject.GetComponent<UIDraggablePanel> ().scale = dragPanelScale;
	}

	public void OnHeroTypeChange (String mSelectedItem)
	{
		setShowHeroTypeValue (mSelectedItem);
		applyShowHeroType ();
		repositionSlot ();
	}

	public void setShowHeroTypeValue (String mSelectedItem)
	{
		// Each of the five recognised labels gives 1 to 5 in order. Any other string, including an
		// unknown label, resets the filter to 0.
		showHeroType = mSelectedItem.Equals (A.MR.B("방어계열")) ? 1 :
					mSelectedItem.Equals (A.MR.B("타격계열")) ? 2 :
					mSelectedItem.Equals (A.MR.B("원거리계열")) ? 3 :
					mSelectedItem.Equals (A.MR.B("마법계열")) ? 4 :
					mSelectedItem.Equals (A.MR.B("회복계열")) ? 5 : 0;
	}
	
	public void applyShowHeroType ()
	{
		if (scList == null)
			return;
		
		foreach (SlotController sc in scList) {
			if (showHeroType == 0) {
				sc.gameObject.SetActive (true);
			} else if (showHeroType == sc.getMyUnit ().JOB_TYPE) {
				sc.gameObject.SetActive (true);
			} else {
				sc.gameObject.SetActive (false);
			}
		}
	}

	public void OnOrderChange (String mSelectedItem)
	{
		setOrderIdxValue (mSelectedItem);
		applyOrder ();
		repositionSlot ();
	}

	public void setOrderIdxValue (String mSelectedItem)
	{
		// An unrecognised label falls back to 0, the same as the first option.
		orderIdx = mSelectedItem.Equals (A.MR.B("등급높은순")) ? 0 :
					mSelectedItem.Equals (A.MR.B("등급 낮은 순")) ? 1 :
					mSelectedItem.Equals (A.MR.B("레벨 높은 순")) ? 2 :
					mSelectedItem.Equals (A.MR.B("레벨 낮은 순")) ? 3 : 0;
	}
	
	public void applyOrder ()
	{
		if (scList == null)
			return;
		
		foreach (SlotController sc in scList) {
			sc.setName (orderIdx, false);
		}
	}
   
	public void repositionSlot ()
	{
		reposition ();
		
		UIPanel panel = slotGrid.transform.parent.gameObject.GetComponent<UIPanel> ();
		if (panel != null) {
			panel.clipSoftness = clipSoftness;
			panel.clipping = clipping;
			panel.clipRange = clipRange;
			
			panel.transform.localPosition = panelPosition;
		}
		
		// This runs after reposition and the panel reset, so the visibility check sees the final
		// layout.
		setAlways ();
	}
	
	/// **
	/// 처음과 끝 슬롯을 항상 액티브로 설정한다.
	/// **
	private void setAlways ()
	{
		Debug.Log ("Set Always!");
		
		firstSlot = null;
		lastSlot = null;
		
		// Flags on every slot are cleared first, so only the current first and last slots that are
		// active and visible end up marked.
		foreach (SlotController s in scList) {
			s.setAlways (false);
			if (s.gameObject.activeSelf) {
				if (s.getVisible ()) {
					if (firstSlot == null) {
						firstSlot = s;
					}
					lastSlot = s;
				}
			}
		}

		if (firstSlot)
			firstSlot.setAlways (true);

		if (lastSlot)
			lastSlot.setAlways (true);
	}

	public void setFocus (SlotController slotCtrl)
	{
		if (dragPanelScale.x == 1) {
			float posX = slotCtrl.gameObject.transform.localPosition.x;
			UIPanel panel = slotGrid.transform.parent.gameObject.GetComponent<UIPanel> ();

			// Positions below 333 are clamped. For example, a slot at x = 100 gives clipRange.x =
			// 333 and a panel x of -333.
			if (posX < 333)
				posX = 333;
			
			if (panel != null) {
				panel.clipRange = new Vector4 (posX, clipRange.y, clipRange.z, clipRange.w);
				
				// The panel is moved by the negative of the clip offset, so the focused slot lands
				// where the view previously was.
				slotGrid.transform.parent.gameObject.transform.localPosition = new Vector3 (posX * -1, slotGrid.transform.parent.gameObject.transform.localPosition.y, slotGrid.transform.parent.gameObject.transform.localPosition.z);
			}
		}
		else {
			
			float posY = slotCtrl.gameObject.transform.localPosition.y;
			
			Debug.Log ("YYY : " + posY + "  " + clipRange.y);
			
			UIPanel panel = slotGrid.transform.parent.gameObject.GetComponent<UIPanel> ();
			
			// posY is capped at clipRange.y. For example, a slot at y = 400 with clipRange.y = 0
			// gives a clip y of 0 and a panel y of 0.
			if (posY > clipRange.y)
				posY = clipRange.y;
			
			if (panel != null) {
				panel.clipRange = new Vector4 (clipRange.x, posY, clipRange.z, clipRange.w);
				
				slotGrid.transform.parent.gameObject.transform.localPosition = new Vector3 (slotGrid.transform.parent.gameObject.transform.localPosition.x, posY * -1, slotGrid.transform.parent.gameObject.transform.localPosition.z);
			}
		}
	}

	public void unitListUpdated ()
	{
		Debug.Log ("MainUnitListController : unitListUpdated");
		
		unitList = unitDataMgr.getUnitInfoList ();
		
		Dictionary<long, UnitInfo> dic = new Dictionary<long, UnitInfo> ();
		// If UNIT_SEQ values repeat, the later entry wins, so each sequence gets at most one slot.
		foreach (UnitInfo i in unitList) {
			dic [i.UNIT_SEQ] = i;
		}

		List<SlotController> nList = new List<SlotController> ();
		
		foreach (SlotController sc in scList) {
			UnitInfo du = null;
			UnitInfo currentUnit = sc.getMyUnit ();
			// Slots whose unit no longer exists are destroyed. Matched keys are removed, so dic
			// ends up holding only new units. For example, slots for 1, 2 and 3 against a new list
			// of 2, 3 and 4 destroy 1, keep 2 and 3, and create 4.
			if (!dic.TryGetValue (currentUnit.UNIT_SEQ, out du)) {
				UnityEngine.Object.Destroy (sc.gameObject);
			} else {
				nList.Add (sc);
				bool isSuccRemove = dic.Remove (currentUnit.UNIT_SEQ);
			}
		}

		scList = nList;
		// drawIndex is rebased to the count of kept slots before new slots are appended.
		drawIndex = scList.Count - 1;
		
		foreach (KeyValuePair<long, UnitInfo> kv in dic) {
			UnitInfo ui = kv.Value;
			
			makeMemberSlot (ui, -1, true, selectSlot);
		}
		
		// The reposition is delayed by 0.3 seconds rather than run immediately, which gives the
		// new slots time to be created before layout.
		Util.GameExtensions.InvokeDelayed (this, () => {
			repositionSlot ();
		}, 0.3f);
	}
	
	public void selectedUnitInfoUpdated ()
	{
	}

	public GameObject getPanelLayer ()
	{
		return panelListLayer;
	}

	public void setLinker (UnitListLinker linker)
	{
		this.linker = linker;
	}

	public void selectSlot (MemberSlotController selectedMsc)
	{
		// setLinker must have been called before any slot is selected.
		linker.onSelect (selectedMsc);
	}
	
	public List<SlotController> getSlotControllers ()
	{
		return scList;
	}

	public void setGridInfo (float width, float height, int maxPerLine, UIGrid.Arrangement arr)
	{
		UIGrid grid = slotGrid.GetComponent<UIGrid> ();
		grid.cellHeight = height;
		grid.cellWidth = width;
		grid.maxPerLine = maxPerLine;
		grid.arrangement = arr;
	}

	public void setUnitInfoBtn (bool infoBtn)
	{
		foreach (SlotController sc in scList) {
			sc.setInfoBtn (infoBtn);
			sc.setCheckValue (false);
		}
	}
	
	public List<SlotController> getSlotControllerList ()
	{
		return scList;
	}
	
	public void initScrollBar ()
	{
		var dp = panelListLayer.GetComponent<UIDraggablePanel> ();
		dp.horizontalScrollBar = null;
		dp.verticalScrollBar = null;
	}
	
	public void setHorizontalScrollBar (UIScrollBar sb)
	{
		var dp = panelListLayer.GetComponent<UIDraggablePanel> ();

		dp.horizontalScrollBar = sb;
		dp.UpdateScrollbars (true);
	}

	public void setFirstSlotFocus ()
	{
		// firstSlot is set only by setAlways, so this does nothing until repositionSlot has run.
		if (firstSlot == null)
			return;
		
		firstSlot.forceSelect ();
	}

	public SlotController getLastSlotController ()
	{
		return lastSlot;
	}
}
