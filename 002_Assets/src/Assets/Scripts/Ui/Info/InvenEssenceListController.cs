/*
 * Builds the grid of owned essences for the inventory, checks one slot and shows it in the
 * Info_Material panel. The list is drawn on enable once the info panel exists, and again on each
 * MESSENCE_UPDATE while active. The previous selection is kept if that essence still has a count
 * above 0; otherwise the first slot is chosen. The order popup sets ord, which drives both the
 * sort key and the slot names.
 */
using UnityEngine;
using System.Collections.Generic;
using A;
using Util;

public class InvenEssenceListController : MonoBehaviour {

	public GameObject MaterialPrefab;

	public UIGrid EssGrid;
	public GameObject EmptyLayer;
	public UIPopupList Sort1PopupList;


	int selected_idx = 0;
	List<GameObject> slot_list;
	Dictionary<int, EssenceMiniSlotController> essDic;

	/// <summary>
	/// True until the first non-empty draw, which delays the selection by 0.2 seconds; later draws
	/// select at once.
	/// </summary>
	bool first = true;
	
	void OnEnable() {
		GameObject obj = RR.B("06_01_Inventory");
		if (obj != null) {
			if (obj.activeSelf) {
				// The sort order is re-read from the popup so a redraw matches the visible
				// setting.
				ord = getOrder (Sort1PopupList.selection);
				if (EssGrid.transform.parent.GetComponent<UIDraggablePanel> () != null) {
					EssGrid.transform.parent.GetComponent<UIDraggablePanel> ().ResetPosition ();
				}
				setInitInfo();
			}
		}
	}
	void setInitInfo() {
		GameObject obj = RR.B("Camera/06_01_Inventory/Left/Info_Material");
		if (obj != null) {
			InvenEssenceInfoController ctr = RR.B("Camera/06_01_Inventory/Left/Info_Material").GetComponent<InvenEssenceInfoController> ();
			A.UserEssence ess = ctr.getUserEssence ();
			// A missing or used-up essence in the panel is replaced by a fresh UserEssence before
			// the list is drawn.
			if (ess == null || ess.CNT == 0) {
				ctr.setUserEssence (new A.UserEssence ());
			}
			drawEssenceList();
		} else {
			// If the info panel is not found, this retries every 0.2 seconds until it is.
			GameExtensions.InvokeDelayed(this, setInitInfo, 0.2f);
		}
	}

	void Start () {
		MainDataManager.instance.AddEvent (MainDataManager.MESSAGE_LIST.MESSENCE_UPDATE, gameObject, loadEssenceList);
	}
	
	void loadEssenceList() {
		if (gameObject.activeInHierarchy == false) return;
		drawEssenceList();
	}

	void drawEssenceList() {
		clearGrid ();

		A.UserEssence selEss = null;
		if (RR.B("Camera/06_01_Inventory/Left/Info_Material").GetComponent<InvenEssenceInfoController> () != null) {
			selEss = RR.B("Camera/06_01_Inventory/Left/Info_Material").GetComponent<InvenEssenceInfoController> ().getUserEssence ();
		}

		// selected_idx keeps the previous essence only while it is still owned with a count above
		// 0; 0 means pick the first slot.
		if (selEss == null || selEss.ESSENCE_IDX == 0) {
			selected_idx = 0;
		} else {
			selected_idx = selEss.ESSENCE_IDX;
			selEss = MainDataManager.instance.getUserEssence(selected_idx);
			if(selEss == null || selEss.CNT == 0) {
				selected_idx = 0;
			}
		}

		List<A.UserEssence> essList = MainDataManager.instance.getUserEssenceList ();

		slot_list = new List<GameObject>();
		essDic = new Dictionary<int, EssenceMiniSlotController> ();

		essList.Sort (delegate(A.UserEssence acc1, A.UserEssence acc2) {
			string order_idx1=acc1.GetSortKey(ord);
			string order_idx2=acc2.GetSortKey(ord);
			// Sort keys are strings, so they are compared as text, not as numbers.
			return order_idx1.CompareTo(order_idx2);
		});

		GameObject first_slot = null;
		A.UserEssence first_ess = null;
		int first_idx = 0;
		foreach (A.UserEssence ess in essList) {
			// Only essences with a count above 0 and a type other than 3 get a slot.
			if(ess.CNT>0) {
				if(ess.ESSENCE.TYPE!=3) {
					// Slots fill row by row: with maxPerLine 4, cellWidth 100 and cellHeight 120,
					// index 5 lands at x 100, y -120.
					float pox = EssGrid.cellWidth*(first_idx%EssGrid.maxPerLine);
					float poy = EssGrid.cellHeight*(first_idx/EssGrid.maxPerLine)*-1;
					
					GameObject obj = (GameObject)GameObject.Instantiate (MaterialPrefab);
					obj.transform.parent = EssGrid.transform;
					obj.transform.localScale = new Vector3 (1, 1, 1);
					obj.transform.localPosition = new Vector3 (pox, poy, -10);
					obj.GetComponent<EssenceMiniSlotController> ().setUserEssence (ess);
					obj.GetComponent<EssenceMiniSlotController>().setName(0);
					obj.GetComponent<UICheckbox> ().radioButtonRoot = gameObject.transform;
					
					slot_list.Add (obj);
					essDic[ess.ESSENCE_IDX] = obj.GetComponent<EssenceMiniSlotController>();
					// The first shown slot is taken when nothing was selected; otherwise it is the
					// slot whose ESSENCE_IDX matches the previous selection.
					if(first_idx==0 && selected_idx == 0) {
						first_slot = obj;
						first_ess = ess;
					} else if(selected_idx==ess.ESSENCE_IDX) {
						first_slot = obj;
						first_ess = ess;
					}
					
					first_idx ++;
				}
			}
		}

		EmptyLayer.SetActive (first_idx == 0);

		
		// With no slots, the info panel gets a fresh UserEssence through SendMessage.
		if (first_idx == 0) {
			RR.B("Camera/06_01_Inventory/Left/Info_Material").SendMessage ("setUserEssence", new A.UserEssence());
		} else if (first) {
			GameExtensions.InvokeDelayed(this, () => {
				if (first_slot != null) {
					first_slot.GetComponent<UICheckbox> ().isChecked = true;
				}
				RR.B("Camera/06_01_Inventory/Left/Info_Material").GetComponent<InvenEssenceInfoController> ().setUserEssence (first_ess);
			}, 0.2f);
			first = false;
		} else {
			if (first_slot != null) {
				first_slot.GetComponent<UICheckbox> ().isChecked = true;
			}
			RR.B("Camera/06_01_Inventory/Left/Info_Material").GetComponent<InvenEssenceInfoController> ().setUserEssence (first_ess);
		}
	}

	public void setFirst() {
		// Relies on a prior draw, since slot_list is created there.
		if (slot_list.Count > 0) {
			slot_list [0].SendMessage ("selectEssence");
		}
	}

	void clearGrid()
	{
		GameExtensions.DestroyChildren(EssGrid);
	}
	
	int ord = 0;

	void OnOrderChange(string sel) {
		ord = getOrder (sel);
		// Only the names change and the grid is repositioned; the list is not resorted or rebuilt.
		if(slot_list!=null) {
			foreach (GameObject slot in slot_list) {
				slot.GetComponent<EssenceMiniSlotController>().setName(ord);
			}
			EssGrid.Reposition ();
		}
	}

	
	int getOrder(string sel) {
		int ret = 0;
		// Only two labels are recognised; anything else gives 0.
		if (sel == MR.B("등급 높은 순"))
			ret = 0;
		if (sel == MR.B("등급 낮은 순"))
			ret = 1;
		return ret;
	}
}
