using UnityEngine;
using System.Collections.Generic;

public class SelectHelperController : MonoBehaviour {
	public GameObject slotGrid;
	
	public GameObject MemberSlot;
	public GameObject LegendSlot;

	public string TYPE = "FRIEND";

	private UnitInfo helperUnit;

	public delegate void _eventHandler(UnitInfo shc);
	private SelectHelperController._eventHandler eh;

	private float cellHeight = 0;
	
	private List<HelperSlotController> helperMemberList = new List<HelperSlotController>();

	private string legend_id = string.Empty;

	void Start () {
	}

	
	private void initList()
	{
		clearUnits();

		//여기서 list를 채워야 한다.
		switch (TYPE)
		{
		case "SIDEKICK":
			LoadSidekickUnits();
			break;
		default:
			LoadFriendUnits();
			break;
		}
	}
	
	void OnEnable () {
		if(LegendSlot != null)
		{
			LegendSlot.SetActive(false);
		}
		
		LoadLegendUnit();

		initList();
	}

	void OnDisable () {
		initHelper();
	}
	
	public void setStageInfo()
	{
	}
	
	public void LoadLegendUnit()
	{
		if(LegendSlot != null)
		{
			MainDataManager.instance.GetLegendUnit(
				delegate(A.LegendInfo lu) {
					this.legend_id = lu.LEGEND_ID;
					LegendSlot.SetActive(true);
					LegendSlot.GetComponent<LegendHelperSlotController>().setLegendId(lu);
				}
			);
		}
	}
	
	public void LoadFriendUnits()
	{
#if UNITY_EDITOR
		GameLog.Print("loadFriendUnit");
#endif
		
		MainDataManager.instance.GetFriendUnits(new A.TBB.PZ(showFriendUnits));
	}
	
	public void LoadSidekickUnits()
	{
#if UNITY_EDITOR
		GameLog.Print("loadSidekickUnit");
#endif
		MainDataManager.instance.GetFriendSidekicks(new A.TBB.PZ(showFriendUnits));
	}
	

	public void showFriendUnits(List<UnitInfo> unitList)
	{
		for(int i = 0; i < unitList.Count; i++)
		{
			UnitInfo unit = unitList[i];
			makeMemberSlot(unit, i);
		}
		
		initPosition();
	}

	private void makeMemberSlot(UnitInfo unit, int idx)
	{
		if(cellHeight == 0)
		{
			cellHeight = slotGrid.GetComponent<UIGrid>().cellHeight;
		}
		float y = cellHeight * idx * -1;


		GameObject _slot = (GameObject)GameObject.Instantiate(MemberSlot);
		_slot.transform.parent = slotGrid.transform;
		_slot.transform.localScale = new Vector3(1 , 1, 1);
		_slot.transform.localPosition = new Vector3(0 , y, -10);
		_slot.name = "FRIEND_SLOT_" + fillZero(idx);
		
		HelperSlotController hsc = _slot.GetComponent<HelperSlotController>();
		UIDragPanelContents dragpanel = _slot.AddComponent<UIDragPanelContents>();

		hsc.setUnit(unit, TYPE);
		hsc.addEventHandler(new HelperSlotController._eventHandler(selectSlot));
		helperMemberList.Add(hsc);
	}

	public string fillZero(int icon)
	{
		string num = "0000" + icon;
		return num.Substring(num.Length - 4);
	}

	private void clearUnits()
	{
		if(slotGrid != null)
		{
			Util.GameExtensions.DestroyChildren(slotGrid);
		}

		helperMemberList = new List<HelperSlotController>();
	}
	
	private void selectLegend()
	{
		helperUnit = MainDataManager.instance.GetLegendUnitById(legend_id);
		GameLog.Print("selectLegend![" + legend_id + "] " + helperUnit);

		if(eh != null)
		{
			eh.Invoke(getHelper());
		}
		
		foreach(HelperSlotController hsc in helperMemberList)
		{
			hsc.setSelected(false);
		}
	}

	private void releaseLegend()
	{
		helperUnit = null;
	}
	
	private void selectSlot(HelperSlotController selectedMsc)
	{
		if(LegendSlot != null)
		{
			LegendSlot.GetComponent<LegendHelperSlotController>().setSelected(false);
		}
		
		if(selectedMsc.GetComponent<UICheckbox>().isChecked)
		{
			helperUnit = selectedMsc.getMyUnit();
		}
		else
		{
			helperUnit = null;
		}

		foreach(HelperSlotController hsc in helperMemberList)
		{
			hsc.setBtnName();
		}

		if(eh != null)
		{
			eh.Invoke(getHelper());
		}
		
		
	}
	

	public UnitInfo getHelper()
	{
		return helperUnit;
	}

	public void initHelper()
	{
		helperUnit = null;
		
		foreach(HelperSlotController hsc in helperMemberList)
		{
			hsc.checkOff();
		}
	}

	public void addEventHandler(SelectHelperController._eventHandler eventHandler)
	{
		this.eh = eventHandler;
	}

	private void initPosition()
	{
		slotGrid.GetComponent<UIGrid>().ApplyTo();
		slotGrid.GetComponent<UIGrid>().Reposition();
	}
}
