/*
 * Shows the units from gls() as UnitCardController cards in a grid, indexed by UNIT_SEQ in
 * unitCardMap. Start builds the list once; OnEnable rebuilds it on later activations, and
 * UpdateList brings the existing cards in line with the current unit list. Other screens push
 * changes for a single unit or for equipment through the public setters, and a chosen unit is
 * passed upward through setTrainingSlot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using A;
using Util;

public class TrainingHeroListController : MonoBehaviour 
{
	public UIGrid UnitGrid;
	public GameObject UnitPrefab;

	int d_idx;
	
	Dictionary<long, UnitCardController> unitCardMap;
	
	void Start () 
	{
		drawUnitList();
	}
	
	void OnEnable()
	{
		// Skipped on the first activation, because OnEnable runs before Start, which does the
		// first draw.
		if(unitCardMap != null)
        {
			drawUnitList();
        }
	}

	void UpdateList()
    {
		if (!this.gameObject.activeInHierarchy)
		{
			return;
		}

		List<UnitInfo> unitList = null;
		unitList = MainDataManager.GetBattleManager().gls();
		
		Dictionary<long, bool> inUnitMap = new Dictionary<long, bool>();
		foreach (var unit in unitList)
		{
			if (unitCardMap.ContainsKey(unit.UNIT_SEQ))
			{
				UnitCardController card = unitCardMap[unit.UNIT_SEQ];
				card.updateUnit(unit);
			}
			else
			{
				makeUnitCard(unit, 10);

				UnitCardController card = unitCardMap[unit.UNIT_SEQ];
				card.setUnit(unit);
			}

			inUnitMap[unit.UNIT_SEQ] = true;
		}

		// Keys are collected first and removed afterwards, because removing from a Dictionary
		// while enumerating it throws. SetActive(false) hides the card at once, since Destroy
		// takes effect only at the end of the frame.
		List<long> deleteIdxList = new List<long>();
		foreach (var pair in unitCardMap)
		{
			if (!inUnitMap.ContainsKey(pair.Key))
			{
				pair.Value.gameObject.SetActive(false);
				Destroy(pair.Value.gameObject);
				deleteIdxList.Add(pair.Key);
			}
		}
		foreach(var idx in deleteIdxList)
		{
			bool is_remove = unitCardMap.Remove(idx);
		}

		UnitGrid.transform.parent.gameObject.GetComponent<UIDraggablePanel>().ResetPosition();
	}
	
	void setUnitEquipUpdate(UnitInfo unitInfo)
	{
		// Throws KeyNotFoundException if the unit has no card.
		UnitCardController card = unitCardMap[unitInfo.UNIT_SEQ];
		card.setUnitEquipUpdate(unitInfo);
	}
	
	public void setUnitUpdate(UnitInfo unitInfo)
	{
		if(unitCardMap != null)
		if(unitCardMap.ContainsKey(unitInfo.UNIT_SEQ))
		{
			UnitCardController unitCard = unitCardMap[unitInfo.UNIT_SEQ];
			unitCard.setUnit(unitInfo);
		}
	}
	
	public void setUnitEquipInfoUpdate()
	{
		if(unitCardMap != null)
		foreach(var unitCardPair in unitCardMap)
		{
			unitCardPair.Value.setUnitEquipUpdate(null);
		}
	}

	private void drawUnitList()
	{
		GameExtensions.DestroyChildren(UnitGrid);
		unitCardMap = new Dictionary<long, UnitCardController>();
		List<UnitInfo> unitList = null;
		unitList = MainDataManager.GetBattleManager().gls();

		unitList.Sort(UnitInfo.CompareToType0);

		// Unity runs a coroutine up to its first yield inside StartCoroutine, so all cards exist
		// and the grid is repositioned before drawUnitList returns.
		this.StartCoroutine(lateDraw(unitList));
	}
	
	IEnumerator lateDraw(List<UnitInfo> unitList)
	{
		foreach (UnitInfo unitInfo in unitList)
		{
			makeUnitCard(unitInfo, d_idx);
			UnitCardController card = unitCardMap[unitInfo.UNIT_SEQ];
			card.setUnit(unitInfo);
			d_idx++;
		}
		
		UnitGrid.Reposition();
		yield return 0;
	}
	
	void makeUnitCard(UnitInfo unitInfo, int d_idx)
	{
		GameObject obj = GameObject.Instantiate(UnitPrefab) as GameObject;
		obj.transform.parent = UnitGrid.transform;
		// Places cell d_idx by column and row: with maxPerLine 4, cellWidth 100 and cellHeight
		// 120, index 5 falls in column 1, row 1, which is (100, -120).
		obj.transform.localPosition = new Vector3(d_idx%UnitGrid.maxPerLine * UnitGrid.cellWidth, d_idx/UnitGrid.maxPerLine*UnitGrid.cellHeight*-1, -10);
		obj.transform.localScale = new Vector3(1,1,1);
		
		unitCardMap[unitInfo.UNIT_SEQ] = obj.GetComponent<UnitCardController>();
	}

	void closePopup()
	{
		this.gameObject.SetActive(false);
	}
	
	public void setTrainingSlot(UnitInfo unit)
	{
		transform.parent.gameObject.SendMessage("setTrainingSlot", unit);
	}
}
