/*
 * Builds the inventory's equipment slot list, sorts it by the chosen order and hides slots outside
 * the chosen job type, keeping exactly one equip shown in the detail panel. Data-change listeners
 * redraw the list while keeping the current key, and reselect the slot chosen as a recipe
 * material. Dropdown handlers change job_type or order_idx, then findFirst checks the first
 * visible slot and pushes its equip to the detail panel through setItemEmpty. slot_list is rebuilt
 * on each draw, and both the filter and sort handlers read it.
 */
using System.Collections.Generic;
using UnityEngine;
using A;
using GameCore;

public class NewInvenEquipListController : MonoBehaviour
{
	public UIGrid	EquipGrid;
	public GameObject	EquipPrefab;

	public GameObject	EmptyLayer;


	/// <summary>
	/// Compared with UIManager.MENUIDX.ALLINFO to skip job filtering.
	/// </summary>
	private int					selected_tab_idx;

	private List<GameObject>	slot_list;
	/// <summary>
	/// 0 means no filter; otherwise an EQUIP_TYPE value.
	/// </summary>
	private int job_type;	//	영웅 계열
	private int order_idx; //정렬순서

	void Start()
	{
		MainDataManager.instance.addListener(EquipGroup.TYPE.EQUIP, this.gameObject, delegate() {
			//데이타 리프레쉬
			update_equip_list();
		});

		MainDataManager.instance.addListener(EquipGroup.TYPE.RECIPE, this.gameObject, delegate() {
			setRecipeEnd();			
		});
		
	}


	void OnEnable()
	{
		// Rebuilds the whole list on each enable.
		drawAllList (string.Empty);
	}

	void Update()
	{
	}
	

	private void update_list()
	{
	}

	//악세 리로드
	private void update_acc_list()
	{
	}

	//장비 리로드
	private void update_equip_list() {
		// Redraws while keeping the equip with the key returned by the battle manager selected.
		string key = MainDataManager.GetBattleManager().gkb();
		drawAllList (key);

	}

	private void drawAllList(string key) {

		clearEquips ();
		
		slot_list = new List<GameObject>();	

		List<UserEquip> list = MainDataManager.GetBattleManager().gjr();

		// Sorting happens before slots are created, so grid order follows order_idx.
		list.Sort(delegate(UserEquip item1, UserEquip item2) {
			return item1.CompareTo (item2, order_idx);
		});

		UserEquip	first = null;
		GameObject	first_slot = null;

		GameObject	selected_slot = null;

		foreach (UserEquip ue in list)
		{
			GameObject newobj = (GameObject)Instantiate (EquipPrefab);
			newobj.transform.parent		= EquipGrid.transform;
			newobj.transform.localScale		= new Vector3 (1, 1, 1);
			newobj.transform.localPosition	= new Vector3 (0, 0, -100);

			if(ue.user_item != null){
				UserEquipMiniInfoController uec= newobj.GetComponent <UserEquipMiniInfoController>();
				uec.setUserItem(ue.user_item, true);
			}
			if(ue.user_acc != null){
				newobj.GetComponent <UserEquipMiniInfoController>().setUserAccessory(ue.user_acc, true);
			}

			newobj.GetComponent <UICheckbox>().radioButtonRoot = this.gameObject.transform;

			//order_idx : 선택에 따라 클라이언트에서 정렬된 갑을 보여준다.
			if(this.order_idx > 0) {
				newobj.GetComponent <UserEquipMiniInfoController>().setName( this.order_idx );
			}

			slot_list.Add(newobj);

			if(first_slot == null) {
				first_slot = newobj;
			}
			
			// A matching key sets first even when the filter hides that slot; only a visible match
			// becomes selected_slot for checking.
			if(key == ue.KEY) {
				first = ue;
			}

			if (ue.JOB_TYPE == job_type || job_type == 0) {
				newobj.SetActive(true);
				if(ue.KEY == key) {
					selected_slot = newobj;
					first = ue;
				}
			}else {
				newobj.SetActive(false);
			}
		}

		//1.8.1 장비 단축강화 후 선택 오류 수정
		if(selected_slot != null) {
			Util.GameExtensions.InvokeDelayed(this, delegate() {
				if(selected_slot != null) {
					selected_slot.GetComponent <UICheckbox>().isChecked = true;
				}
			},0.5f);
		}else {
			if(first == null && list.Count > 0){
				first = list[0];
				first_slot.GetComponent <UICheckbox>().isChecked = true;
			}
		}


		setItemEmpty (first);

		EquipGrid.Reposition ();
		Util.GameExtensions.ResetDraggablePanel (EquipGrid);

	}

	//하단의 장비 목록을 클릭했을 때 공통으로 수행하는 작업하면 선택된 장비 상세 정보
	private void setItemEmpty(UserEquip user_equip) {

		// A null equip shows the empty notice and leaves the detail panel unchanged.
		EmptyLayer.SetActive (user_equip == null);

		//장비 상단의 상세 정보
		GameObject target = RR.B("Camera/06_New_Inventory/02_Main/01_Inventory/Info_Equipment");

		if (target != null) {
			if(user_equip != null){
				if (user_equip.user_item != null) {
					target.GetComponent<InvenEquipInfoController> ().setUserItem (user_equip.user_item);	//상단 장비 정보창
				} else if (user_equip.user_acc != null) {
					target.GetComponent<InvenEquipInfoController> ().setUserAccessory (user_equip.user_acc);	//상단 장비 정보창
				}
			}
		}

		if (user_equip != null) {
			selectEquipSlot (user_equip);
		}
	}


	private void clearEquips()
	{
		Util.GameExtensions.DestroyChildren (EquipGrid);

	}

	/** 선택된 장비*/
	public void selectEquipSlot(UserEquip user_equip) {
		// Compares by KEY, so exactly the slot whose equip shares the key is marked, and the
		// others are cleared.
		foreach (GameObject slot in slot_list) {
			UserEquipMiniInfoController uec = slot.GetComponent<UserEquipMiniInfoController>();
			uec.setSelected( user_equip.KEY == slot.GetComponent<UserEquipMiniInfoController>().getUserEquip().KEY );
		}
	}

	//드롭다운 리스트
	private void OnJobTypeChange(string type) {
		// Labels are compared with their translated text. A label matching no category keeps 0,
		// which shows every slot.
		job_type = 0;
		if(type == Localizer.Translate("방어계열")){
			job_type = (int)StaticDataManager.EQUIP_TYPE.DEFENSE;
		}

		if(type == Localizer.Translate("타격계열")){
			job_type = (int)StaticDataManager.EQUIP_TYPE.PHYSIC;
		}

		if(type == Localizer.Translate("원거리계열")){
			job_type = (int)StaticDataManager.EQUIP_TYPE.RANGE;
		}

		if(type == Localizer.Translate("마법계열")){
			job_type = (int)StaticDataManager.EQUIP_TYPE.MAGIC;
		}

		if(type == Localizer.Translate("회복계열")){
			job_type = (int)StaticDataManager.EQUIP_TYPE.HEAL;
		}

		if(type == Localizer.Translate("장신구")){
			job_type = (int)StaticDataManager.EQUIP_TYPE.ACCESSORY;
		}

		_OnJobTypeChange ();
	}

	private void _OnJobTypeChange() {


		if(this.selected_tab_idx == (int)UIManager.MENUIDX.ALLINFO){
			return;
		}

		if(this.slot_list == null){
			return;
		}

		UserEquip firstEquip = null;

		foreach (GameObject slot in slot_list) {
			UserEquip tmpequip = slot.GetComponent <UserEquipMiniInfoController>().getUserEquip();
			// Slots are hidden rather than destroyed, so switching back needs no redraw.
			slot.SetActive(job_type == 0 || tmpequip.JOB_TYPE == job_type );
			if(firstEquip == null) {
				if(job_type == 0 || tmpequip.JOB_TYPE == job_type ) {
					firstEquip = tmpequip;				
				}
			}

		}

		findFirst ();
	}

	/** 선택된 장비가 속하지 않는 카테고리로 변경하였을 때 보여지는 첫 항목에 대한 detail  정보. */
	private void findFirst() {
		GameObject first = null;

		foreach (GameObject slot in slot_list) {
			if(slot.activeSelf) {
				// Picks the active slot whose GameObject name sorts first by string comparison.
				// With none active, the empty notice is shown.
				if(first == null || first.name.CompareTo(slot.name) > 0) {
					first = slot;
				}
			}
		}	
		EquipGrid.Reposition ();
		Util.GameExtensions.ResetDraggablePanel (EquipGrid);

		if(first != null) {
			first.GetComponent <UICheckbox>().isChecked = true;
		}

		setItemEmpty( first == null ? null : first.GetComponent <UserEquipMiniInfoController>().getUserEquip() );
	}


	private void OnOrderChange(string type) {
		// Unmatched labels leave order_idx unchanged.
		if(type == Localizer.Translate("등급 높은 순")){
			order_idx = (int)StaticDataManager.SORT_EQUIP_ORDER.GRADE_HIGH;
		}
		
		if(type == Localizer.Translate("등급 낮은 순")){
			order_idx = (int)StaticDataManager.SORT_EQUIP_ORDER.GRADE_LOW;
		}
		
		if(type == Localizer.Translate("레벨 높은 순")){
			order_idx = (int)StaticDataManager.SORT_EQUIP_ORDER.LEVEL_HIGH;
		}
		
		if(type == Localizer.Translate("레벨 낮은 순")){
			order_idx = (int)StaticDataManager.SORT_EQUIP_ORDER.LEVEL_LOW;
		}

		_OnOrderChange ();
	}

	private void _OnOrderChange() {

		if(this.slot_list == null){
			return;
		}

		// Only slot names are refreshed, and the list itself is not re-sorted; findFirst then
		// picks by the new names.
		foreach (GameObject slot in slot_list) {
			slot.GetComponent <UserEquipMiniInfoController>().setName(this.order_idx);
		}

		findFirst ();
	}


	//레시피 랜더링.
	private void setRecipeEnd() {
		// Acts only while this list is visible in the hierarchy.
		if (this.gameObject.activeInHierarchy) {	//이 그룹 오브젝트가 실행중인가?
			
			
			string type = MainDataManager.instance.selected_mat_type;
			
			long	items_seq = MainDataManager.instance.selected_mat_seq;

			// The material type and sequence are read before unselectAll, so the chosen material
			// is still known after the shared selection is cleared.
			MainDataManager.instance.unselectAll();

			if( type == "ITEM" ){
				UserItem ui = MainDataManager.instance.getUserItem (items_seq);
				this.setItemEmpty(new UserEquip(ui));

				foreach (GameObject slot in slot_list) {
					// Each slot is given the type and sequence so the matching material can be
					// checked.
					slot.GetComponent<UserEquipMiniInfoController> ().setChecked (type, items_seq);
				}
			}
			
			
			
			if( type == "ACCESSORY" ){
				A.UserAccessory ua = MainDataManager.instance.getUserAccessoryBySeq (items_seq);
				this.setItemEmpty(new UserEquip(ua));
				
				foreach (GameObject slot in slot_list) {
					slot.GetComponent<UserEquipMiniInfoController> ().setChecked (type, items_seq);
				}
			}
		}
	}

}
