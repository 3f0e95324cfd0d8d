/*
 * Keeps a grid of unit cards in step with the user's unit list from the data manager. drawUnitList
 * clears the grid and builds one card per unit, sorted with CompareToType0. Later refreshes
 * through UpdateList reuse cards keyed by UNIT_SEQ, add cards for new units and destroy cards
 * whose unit is gone. Start registers UpdateList with the data manager for two events. OnEnable
 * refreshes the cards and resets the sort, type and rarity popups. Popup selections are mapped to
 * numeric rarity and job type codes and passed, with the other stored filter, to setHeroRareNType.
 */
using System;
using A;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class AllUnitListController : MonoBehaviour
{
	public UIGrid UnitGrid;

	public GameObject UnitPrefab;

	public UIPopupList SortPopupList;

	public UIPopupList TypePopupList;

	public UIPopupList RarePopupList;

	private int d_idx;

	/// <summary>
	/// Holds one card per UNIT_SEQ. It is null until drawUnitList runs from Start, and OnEnable
	/// uses that to skip the first enable, which comes before Start.
	/// </summary>
	private Dictionary<long, UnitCardController> unitCardMap;

	private string sort2 = string.Empty;

	/// <summary>
	/// -1 means all rarities; OnRareChange supplies 0 to 3.
	/// </summary>
	private int sel_rare = -1;

	private int sel_job_type;

	private void Start()
	{
		this.drawUnitList();
		MainDataManager.getDataManager().B(A.TBB.HZ.B, base.gameObject, new A.TBB.IZ(this.UpdateList));
		MainDataManager.getDataManager().B(A.TBB.HZ.J, base.gameObject, new A.TBB.IZ(this.UpdateList));
	}

	private void OnEnable()
	{
		if (this.unitCardMap != null)
		{
			this.UpdateList();
			// Resets the filters to all rarities and all job types before the popups are set back
			// to their default labels.
			this.setHeroRareNType(-1, 0);
			this.SortPopupList.selection = MR.B("등급 높은 순");
			this.TypePopupList.selection = MR.B("모든 계열");
			this.RarePopupList.selection = MR.B("전체");
			// The sort order is reapplied only when a previous sort2 exists and differs from the
			// default selection.
			if (this.sort2 != string.Empty && this.sort2 != this.SortPopupList.selection)
			{
				this.OnOrderChange(this.SortPopupList.selection);
			}
		}
	}

	private void UpdateList()
	{
		// Events can fire while the list is hidden; the refresh is skipped then, and OnEnable
		// refreshes when the list is shown again.
		if (!base.gameObject.activeInHierarchy)
		{
			return;
		}
		List<UnitInfo> userUnitList = null;
		userUnitList = MainDataManager.getDataManager().gls();
		// Records every UNIT_SEQ still owned, so the second pass can find cards whose unit is
		// gone.
		Dictionary<long, bool> dictionary = new Dictionary<long, bool>();
		using (List<UnitInfo>.Enumerator enumerator = userUnitList.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				UnitInfo current = enumerator.Current;
				if (this.unitCardMap.ContainsKey(current.UNIT_SEQ))
				{
					UnitCardController unitCardController = this.unitCardMap[current.UNIT_SEQ];
					unitCardController.updateUnit(current);
				}
				else
				{
					// A new unit gets a fresh card under the grid, filled through setUnit, while
					// existing cards go through updateUnit.
					this.makeUnitCard(current, 10);
					UnitCardController unitCardController2 = this.unitCardMap[current.UNIT_SEQ];
					unitCardController2.setUnit(current);
				}
				dictionary[current.UNIT_SEQ] = true;
			}
		}
		// Keys are collected and removed after the loop, because removing from a Dictionary while
		// enumerating it throws.
		List<long> list = new List<long>();
		using (Dictionary<long, UnitCardController>.Enumerator enumerator2 = this.unitCardMap.GetEnumerator())
		{
			while (enumerator2.MoveNext())
			{
				KeyValuePair<long, UnitCardController> current2 = enumerator2.Current;
				if (!dictionary.ContainsKey(current2.Key))
				{
					current2.Value.gameObject.SetActive(false);
					UnityEngine.Object.Destroy(current2.Value.gameObject);
					list.Add(current2.Key);
				}
			}
		}
		using (List<long>.Enumerator enumerator3 = list.GetEnumerator())
		{
			while (enumerator3.MoveNext())
			{
				long current3 = enumerator3.Current;
				bool flag = this.unitCardMap.Remove(current3);
			}
		}
		this.UnitReposition();
		// Scrolls the panel that holds the grid back to its start once cards have been added or
		// removed.
		this.UnitGrid.transform.parent.gameObject.GetComponent<UIDraggablePanel>().ResetPosition();
	}

	private void setUnitEquipUpdate(UnitInfo unitInfo)
	{
		UnitCardController unitCardController = this.unitCardMap[unitInfo.UNIT_SEQ];
		unitCardController.setUnitEquipUpdate(unitInfo);
	}

	public void setUnitUpdate(UnitInfo unitInfo)
	{
		// Updates that arrive before the map exists, or for a unit with no card, are ignored.
		if (this.unitCardMap != null && this.unitCardMap.ContainsKey(unitInfo.UNIT_SEQ))
		{
			UnitCardController unitCardController = this.unitCardMap[unitInfo.UNIT_SEQ];
			unitCardController.setUnit(unitInfo);
		}
	}

	public void setUnitEquipInfoUpdate()
	{
		if (this.unitCardMap != null)
		{
			using (Dictionary<long, UnitCardController>.Enumerator enumerator = this.unitCardMap.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<long, UnitCardController> current = enumerator.Current;
					current.Value.setUnitEquipUpdate(null);
				}
			}
		}
	}

	private void drawUnitList()
	{
		this.clearUnits();
		// Recreated here, so cards from an earlier draw are dropped from the map once clearUnits
		// has destroyed the grid children.
		this.unitCardMap = new Dictionary<long, UnitCardController>();
		List<UnitInfo> userUnitList = null;
		userUnitList = MainDataManager.getDataManager().gls();
		userUnitList.Sort(new Comparison<UnitInfo>(UnitInfo.CompareToType0));
		this.draw_list(userUnitList);
	}

	private void draw_list(List<UnitInfo> unitList)
	{
		// d_idx restarts at 0 for each draw and goes up by one per card.
		this.d_idx = 0;
		foreach (UnitInfo unitInfo in unitList)
		{
			this.makeUnitCard(unitInfo, this.d_idx);
			UnitCardController unitCardController = this.unitCardMap[unitInfo.UNIT_SEQ];
			unitCardController.setUnit(unitInfo);
			this.d_idx++;
		}
		this.UnitReposition();
	}

	/// <summary>
	/// Coroutine form of draw_list: it adds one card per frame, carrying on from the current d_idx,
	/// and repositions the grid once at the end.
	/// </summary>
	private IEnumerator lateDraw(List<UnitInfo> unitList)
	{
		foreach (UnitInfo unitInfo in unitList)
		{
			this.makeUnitCard(unitInfo, this.d_idx);
			UnitCardController unitCardController = this.unitCardMap[unitInfo.UNIT_SEQ];
			unitCardController.setUnit(unitInfo);
			this.d_idx++;
			yield return null;
		}
		this.UnitReposition();
	}

	private void clearUnits()
	{
		Util.GameExtensions.DestroyChildren(this.UnitGrid);
	}

	private void makeUnitCard(UnitInfo unitInfo, int d_idx)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(this.UnitPrefab);
		gameObject.transform.parent = this.UnitGrid.transform;
		// Each card is parented to the grid first, then placed at local z -10 with unit scale.
		gameObject.transform.localPosition = new Vector3(0f, 0f, -10f);
		gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
		this.unitCardMap[unitInfo.UNIT_SEQ] = gameObject.GetComponent<UnitCardController>();
	}

	private void setHeroType(int job_type)
	{
		this.setHeroRareNType(this.sel_rare, job_type);
	}

	private void setHeroRare(int rare)
	{
		this.setHeroRareNType(rare, this.sel_job_type);
	}

	private void OnHeroTypeChange(string hero_type)
	{
		int hero_type3 = 0;
		// An unmatched label falls back to 0, the all-types code.
		if (hero_type == MR.B("모든 계열"))
		{
			hero_type3 = 0;
		}
		else if (hero_type == MR.B("방어계열"))
		{
			hero_type3 = 1;
		}
		else if (hero_type == MR.B("타격계열"))
		{
			hero_type3 = 2;
		}
		else if (hero_type == MR.B("원거리계열"))
		{
			hero_type3 = 3;
		}
		else if (hero_type == MR.B("마법계열"))
		{
			hero_type3 = 4;
		}
		else if (hero_type == MR.B("회복계열"))
		{
			hero_type3 = 5;
		}
		this.setHeroRareNType(this.sel_rare, hero_type3);
	}

	private void UnitReposition()
	{
		this.UnitGrid.Reposition();
		Util.GameExtensions.ResetDraggablePanel(this.UnitGrid);
	}

	private void OnRareChange(string _rare)
	{
		// An unmatched label leaves the filter unchanged.
		if (_rare == MR.B("전체"))
		{
			this.setRareAll();
		}
		else if (_rare == MR.B("골드"))
		{
			this.setRare3();
		}
		else if (_rare == MR.B("실버"))
		{
			this.setRare2();
		}
		else if (_rare == MR.B("브론즈"))
		{
			this.setRare1();
		}
		else if (_rare == MR.B("몬스터"))
		{
			this.setRare0();
		}
	}

	private void setRareAll()
	{
		this.setHeroRare(-1);
	}

	private void setRare0()
	{
		this.setHeroRare(0);
	}

	private void setRare1()
	{
		this.setHeroRare(1);
	}

	private void setRare2()
	{
		this.setHeroRare(2);
	}

	private void setRare3()
	{
		this.setHeroRare(3);
	}

	private void setHeroTypeAll()
	{
		this.setHeroType(0);
	}

	private void setHeroType1()
	{
		this.setHeroType(1);
	}

	private void setHeroType2()
	{
		this.setHeroType(2);
	}

	private void setHeroType3()
	{
		this.setHeroType(3);
	}

	private void setHeroType4()
	{
		this.setHeroType(4);
	}

	private void setHeroType5()
	{
		this.setHeroType(5);
	}
}
