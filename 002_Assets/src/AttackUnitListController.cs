/*
 * Fills four team member slots from the data manager's gmd list, placing each unit by its
 * POSITION. It draws on Start and again whenever the data manager raises the registered event.
 */
using System.Collections.Generic;
using UnityEngine;

public class AttackUnitListController : MonoBehaviour
{

	public TeamUnitController[] members;
	private A.TBB unitDataMgr;

	private void Start()
	{
		this.unitDataMgr = MainDataManager.getDataManager();
		this.unitDataMgr.B(A.TBB.HZ.J, base.gameObject, new A.TBB.IZ(this.listUpdate));
		this.drawSlot();
	}

	private void listUpdate()
	{
		this.drawSlot();
	}

	private void drawSlot()
	{
		setUnitList();
	}

	private void setUnitList()
	{
		List<UnitInfo> selectedUnitList = this.unitDataMgr.gmd();
		Dictionary<string, UnitInfo> dictionary = new Dictionary<string, UnitInfo>();
		using (List<UnitInfo>.Enumerator enumerator = selectedUnitList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				UnitInfo current = enumerator.Current;
				// Keys are POSITION as text; a later unit with the same position replaces the
				// earlier one.
				dictionary[current.POSITION + string.Empty] = current;
			}
		}
		for (int i = 0; i < 4; i++)
		{
			UnitInfo unit = null;
			string key = i + 1 + string.Empty;
			// Positions 1 to 4 map to members 0 to 3, and an empty position passes null to
			// setUnit.
			bool flag = dictionary.TryGetValue(key, out unit);
			this.members[i].setUnit(unit, i + 1);
			this.members[i].gameObject.SetActive(true);
		}
	}

	public MemberSlotController getMemberSlotController(int idx)
	{
		return null;
	}

	public void setTeamPositionChangeMode()
	{
		for (int i = 0; i < 4; i++)
		{
			this.members[i].setPositionMarker(true);
		}
	}
}
