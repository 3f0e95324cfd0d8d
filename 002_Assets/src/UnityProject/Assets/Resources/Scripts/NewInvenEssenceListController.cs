/*
 * Shows the player's material essences in a grid of positioned slots, keeps the essence already
 * open in the material info panel selected, and pushes the selection into that panel. OnEnable
 * reads the sort choice and waits, with 0.2 s retries, until the info panel exists before drawing.
 * The MESSENCE_UPDATE event redraws while the list is active. The sort dropdown renames the slots
 * and reselects by name through findFirst. ord is shared by the sort comparison and the slot
 * names.
 */
using System.Collections.Generic;
using UnityEngine;
using A;
using GameCore;


/** 강화재료 재료 */
public class NewInvenEssenceListController : MonoBehaviour
{
	public GameObject	MaterialPrefab;

	public UIGrid		EssGrid;

	public GameObject	EmptyLayer;

	public UIPopupList	Sort1PopupList;

	private int					selected_idx;

	private List<GameObject>	slot_list;
	private Dictionary<int, EssenceMiniSlotController>	essDic;

	private int ord;

	/// <summary>
	/// Only the first draw delays its initial selection by 0.2 s; later draws select immediately.
	/// </summary>
	private bool first = true;

	void OnEnable()
	{
		GameObject curTab = RR.B("06_New_Inventory");
		
		if(curTab != null) {
			
			if(curTab.activeSelf == true) {
				
				ord = getOrder( Sort1PopupList.selection );

				if (EssGrid.transform.parent.GetComponent<UIDraggablePanel> () != null) {
					EssGrid.transform.parent.GetComponent<UIDraggablePanel> ().ResetPosition ();
				}

				setInitInfo(); //헤더 랜더링
			}
		}
	}

	//기본 정보만 셋팅함
	private void setInitInfo() {
		GameObject target = RR.B("Camera/06_New_Inventory/02_Main/02_Material/Info_Material");
		
		if(target != null) {
			InvenEssenceInfoController iec = RR.B("Camera/06_New_Inventory/02_Main/02_Material/Info_Material").GetComponent <InvenEssenceInfoController>();
			
			UserEssence um = iec.getUserEssence();
			
			// A missing or used-up essence in the panel is replaced by an empty UserEssence before
			// the list is drawn.
			if(um == null || um.CNT == 0) {
				iec.setUserEssence(new UserEssence());
			}
			
			drawEssenceList();

		}else {

			Util.GameExtensions.InvokeDelayed(this, setInitInfo, 0.2f);
		}
	}


	void Start()
	{
		MainDataManager.instance.AddEvent(MainDataManager.MESSAGE_LIST.MESSENCE_UPDATE, this.gameObject, loadEssenceList);
	}

	private void loadEssenceList()
	{
		if (this.gameObject.activeInHierarchy) {	//이 그룹 오브젝트가 실행중인가?
			drawEssenceList();
		}
	}


	private void drawEssenceList()
	{
		clearGrid();

		UserEssence um = null;

		if(RR.B("Camera/06_New_Inventory/02_Main/02_Material/Info_Material").GetComponent <InvenEssenceInfoController>() != null) {
			um = RR.B("Camera/06_New_Inventory/02_Main/02_Material/Info_Material").GetComponent <InvenEssenceInfoController>().getUserEssence();
		}

		// Keeps the panel's essence selected only if the player still has at least one.
		if(um == null || um.ESSENCE_IDX == 0){
			selected_idx = 0;
		}else {
			selected_idx = um.ESSENCE_IDX;

			um = MainDataManager.instance.getUserEssence(selected_idx);

			if(um == null || um.CNT == 0) {
				selected_idx = 0;
			}
			
		}

	
		List<UserEssence> my_materials = MainDataManager.instance.getUserEssenceList();
		slot_list = new List<GameObject>();
		essDic = new Dictionary<int, EssenceMiniSlotController>();
		
		//이부분이 정렬 부분임

		my_materials.Sort(delegate(UserEssence acc1, UserEssence acc2) {
			
			string val1 = acc1.GetSortKey(ord);
			string val2 = acc2.GetSortKey(ord);

			
			return val1.CompareTo(val2);
		});
		
		GameObject	selSlot = null;
		UserEssence selEss = null;



		int idx = 0;
		foreach (UserEssence mm in my_materials) {
			// Shown only with count above 0, a non-null ESSENCE and a TYPE other than 3. idx
			// counts only shown slots.
			if(mm.CNT > 0){

				if(mm.ESSENCE != null){
					if(mm.ESSENCE.TYPE != 3 ){


						// The position is computed from idx: with maxPerLine 4, idx 5 lands at
						// column 1, row 1, i.e. (cellWidth, -cellHeight).
						float x = EssGrid.cellWidth * (idx % EssGrid.maxPerLine);
						float y = EssGrid.cellHeight * (idx / EssGrid.maxPerLine) * -1;

						GameObject newobj = (GameObject)Instantiate(MaterialPrefab);
						newobj.transform.parent = EssGrid.transform;
						newobj.transform.localScale = new Vector3(1,1,1);
						newobj.transform.localPosition = new Vector3(x, y , -10);
						newobj.GetComponent <EssenceMiniSlotController>().setUserEssence(mm);
						newobj.GetComponent <EssenceMiniSlotController>().setName(0);

						newobj.GetComponent <UICheckbox>().radioButtonRoot = this.gameObject.transform;

						slot_list.Add(newobj);

						essDic[mm.ESSENCE_IDX] = newobj.GetComponent <EssenceMiniSlotController>();

						// The first shown slot is chosen when no essence was kept; otherwise the
						// slot whose index matches.
						if(idx == 0 && selected_idx == 0) {
							selSlot = newobj;
							selEss = mm;
						}else if(selected_idx == mm.ESSENCE_IDX) {
							selSlot = newobj;
							selEss = mm;
						}

						idx ++;

					}
				} 
			}
		}

		EmptyLayer.SetActive (idx == 0);


		if(idx == 0) {

			// With nothing shown, the panel gets an empty essence.
			RR.B("Camera/06_New_Inventory/02_Main/02_Material/Info_Material").SendMessage("setUserEssence", new UserEssence() );
		}else{
			if(first) {
				Util.GameExtensions.InvokeDelayed(this, delegate() {
					if(selSlot != null) {
						selSlot.GetComponent <UICheckbox>().isChecked = true;
					}
					RR.B("Camera/06_New_Inventory/02_Main/02_Material/Info_Material").GetComponent <InvenEssenceInfoController>().setUserEssence(selEss);

				},0.2f);
				first = false;

			}else {
				if(selSlot != null) {
					selSlot.GetComponent <UICheckbox>().isChecked = true;
				}
				
				RR.B("Camera/06_New_Inventory/02_Main/02_Material/Info_Material").GetComponent <InvenEssenceInfoController>().setUserEssence(selEss);
			}


		}
	}

	public void setFirst() {
		// Needs a prior draw to have built slot_list.
		if(slot_list.Count > 0) {
			slot_list[0].SendMessage("selectEssence");
		}
	}

	void clearGrid()
	{
		Util.GameExtensions.DestroyChildren (EssGrid);
	}

	private void OnOrderChange(string sel) {
		ord = getOrder (sel);
		
		if (this.slot_list != null) {
			foreach (GameObject slot in slot_list) {
				slot.GetComponent <EssenceMiniSlotController>().setName(ord);
			}

			findFirst();
		}
	}

	//무조건 최초 하나 선택한다.
	private void findFirst() {
		GameObject first = null;
		
		foreach (GameObject slot in slot_list) {
			// Unlike the equipment list, this scans every slot, with no check for active ones.
			if(first == null || first.name.CompareTo(slot.name) > 0) {
				first = slot;
			}
		}	
		EssGrid.Reposition ();
		Util.GameExtensions.ResetDraggablePanel (EssGrid);
		
		if(first != null) {
			first.GetComponent <UICheckbox>().isChecked = true;
			RR.B("Camera/06_New_Inventory/02_Main/02_Material/Info_Material").SendMessage("setUserEssence", first.GetComponent<EssenceMiniSlotController>().getUserEssence() );

		}

	}


	//내림차순/올림차순
	private int getOrder(string sel) {
		int ord = 0;

		// Any label other than the two sort labels yields 0, the same as the first.
		if(sel == Localizer.Translate("등급 높은 순")){
			ord = 0;
		}

		if(sel == Localizer.Translate("등급 낮은 순")){
			ord = 1;
		}

		return ord;
	}

}
