/*
 * Base for grid lists of unit slots. clearUnits destroys the grid's children and creates scList.
 * makeMemberSlot adds a new object with a SlotController under slotGrid and records it. reposition
 * sorts scList by object name and lays out the active slots using the UIGrid's cell size and
 * maxPerLine. clearUnits must run before makeMemberSlot or reposition, because it creates scList.
 * The selection getters read isChecked across scList.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitListController : MonoBehaviour {
	public GameObject slotGrid;
	public GameObject MemberSlot;

	protected List<UnitInfo> unitList;
	protected List<SlotController> scList;
	float cellWidth = 0;

	/// <summary>
	/// Counts slots made since clearUnits. reposition resets it and reuses it as its layout
	/// counter.
	/// </summary>
	protected int drawIndex = 0;
	protected int maxCnt = 0;

	protected bool multiCheckable = false;

	protected void clearUnits(){
		drawIndex = 0;
		NGUITools.DestroyChildren(slotGrid.transform);
		scList = new List<SlotController>();
	}

	protected void makeMemberSlot(UnitInfo unit, int position, bool drag, MemberSlotController._eventHandler ss){
		drawIndex++;

		GameObject slot = new GameObject();
		slot.transform.parent = slotGrid.transform; 
		slot.transform.localPosition = new Vector3(0, 0, -10);
		slot.transform.localScale = new Vector3(1, 1, 1);

		SlotController msc = slot.AddComponent<SlotController>();

		// Returns the same component that AddComponent added on the line above.
		SlotController sc = slot.GetComponent<SlotController>();

		scList.Add(sc);
	}

	public void reposition(){

		// string.CompareTo compares names, so numeric names line up only at equal width: "010"
		// follows "009", but "10" precedes "9".
		scList.Sort(delegate(SlotController first, SlotController second) {
			string firstName = first.gameObject.name;
			string secondName = second.gameObject.name;
			return firstName.CompareTo(secondName);
		});

		drawIndex = 0;
		float cellHeight =0f;
		int perLine=0;

		UIGrid grid = slotGrid.GetComponent<UIGrid>();
		cellWidth = grid.cellWidth;
		cellHeight = grid.cellHeight;
		if(grid.maxPerLine>0)
			perLine = grid.maxPerLine;


		foreach (SlotController sc in scList) {
			if (sc.gameObject.activeSelf) {
				// Only deactivates slots. A slot that is already inactive is never reactivated
				// here, even when getVisible is true again.
				if (!sc.getVisible ()) {
					sc.gameObject.SetActive (sc.getVisible ());
				}
			}

			if (sc.gameObject.activeSelf) {
				drawIndex++;

				float xPos = 0;
				float yPos = 0;
				if (perLine > 0) {
					// Example: with perLine 3, the fifth active slot gets row 1 and col 1, so x =
					// cellWidth and y = -cellHeight. row picks the x position and col picks the
					// line.
					int row = (drawIndex - 1) % perLine;
					int col = (drawIndex - 1) / perLine;

					xPos = row * cellWidth;
					yPos = col * cellHeight * -1;
				} else {
					// When maxPerLine is 0, every slot sits in one horizontal line.
					xPos = (drawIndex - 1) * cellWidth;
					yPos = 0;
				}
				sc.gameObject.transform.localPosition = new Vector3(xPos, yPos, -10);
			}
		}
	}

	private string fillZero(int rank){
		// Example: 7 gives "0007", cut to "007". 1234 gives "0001234", which keeps only "234".
		string result = "000" + rank;
		return result.Substring(result.Length - 3);
	}

	public List<UnitInfo> getSelectedUnits(){
		Debug.Log ("getSelectedUnits!");
		List<UnitInfo> selectedUnits = new List<UnitInfo>();
		foreach(SlotController sc in scList){
			if (sc.isChecked) {
				selectedUnits.Add (sc.getMyUnit());
			}
		}
		return selectedUnits;
	}

	/// <summary>
	/// Returns the first checked slot in current scList order, which is name order after
	/// reposition, or null when scList was never created.
	/// </summary>
	public UnitInfo getSelectedUnit(){
		if (scList == null)
			return null;

		foreach(SlotController sc in scList){
			if (sc.isChecked) {
				return sc.getMyUnit();
			}
		}

		return null;
	}
}
