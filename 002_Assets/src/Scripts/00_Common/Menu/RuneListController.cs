/*
 * Fills a vertical list with one RuneDPController per rune from the special-char manager's B list,
 * spaced 120 units apart going down. setList runs on each enable after destroying the grid's
 * children. setTutorialList builds the same list rotated to start at a rune picked from the lowest
 * JOB_TYPE among gmd's units. It then selects the first entry at once and again 0.4 seconds later.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class RuneListController : MonoBehaviour {


	public GameObject slotGrid;
	public GameObject runePrefab;

	private List<GameObject> runeObjList;


	void OnEnable()
	{
		setList();
	}

	private void setList()
	{
		GameLog.Print("SET RUNE LIST");
		clear();
		runeObjList = new List<GameObject>();

		List<A.RuneInfo> runeList = MainDataManager.GetSpecialCharManager().B();

		int i = 0;
		foreach(A.RuneInfo rune in runeList)
		{
			GameObject runeObject = (GameObject)GameObject.Instantiate(runePrefab);
			runeObject.transform.parent = slotGrid.transform;
			runeObject.transform.localScale = new Vector3(1 , 1, 1);
			// The position is set before i increments, so the first rune sits at y 0 and the
			// second at -120, while names start at RUNE_1.
			runeObject.transform.localPosition = new Vector3(0 , (-120 * i), 0);
			i++;
			
			runeObject.name = "RUNE_" + i;
			
			runeObjList.Add(runeObject);
			
			RuneDPController runeCtrl = runeObject.GetComponent<RuneDPController>();
			runeCtrl.setRuneInfo(rune);
		}

		GameLog.Print("SET RUNE LIST END ");
	}

	private void clear()
	{
		Util.GameExtensions.DestroyChildren(slotGrid);
	}


	public void setTutorialList()
	{
		GameLog.Print("SET TUTORIAL RUNE");

		List<UnitInfo> friendList = MainDataManager.GetBattleManager().gmd();

		// Starts at 5, so only job types below 5 lower it; an empty unit list keeps 5.
		int tiger_idx = 5;

		foreach(UnitInfo unit in friendList)
		{
			if(unit.JOB_TYPE < tiger_idx)
			{
				tiger_idx = unit.JOB_TYPE;
			}
		}

		GameLog.Print("MIN INDEx : " + tiger_idx);

		clear();
		runeObjList = new List<GameObject>();
		
		List<A.RuneInfo> runeList = MainDataManager.GetSpecialCharManager().B();
		
		int i = 0;
		RuneDPController firstRuneController = null;

		for(int inx = 0; inx < runeList.Count; inx++)
		{
			// Wraps the index once. With 4 runes and tiger_idx 2, inx 0 to 3 picks runes 1, 2, 3
			// and then 0.
			int max_index = inx + tiger_idx-1;
			if(max_index >= runeList.Count )
			{
				max_index -= runeList.Count;
			}
			A.RuneInfo rune = runeList[max_index];

			GameObject runeObject = (GameObject)GameObject.Instantiate(runePrefab);
			runeObject.transform.parent = slotGrid.transform;
			runeObject.transform.localScale = new Vector3(1 , 1, 1);
			runeObject.transform.localPosition = new Vector3(0 , (-120 * i), 0);
			i++;
			
			runeObject.name = "RUNE_" + i;
			
			runeObjList.Add(runeObject);
			
			RuneDPController runeCtrl = runeObject.GetComponent<RuneDPController>();
			runeCtrl.setRuneInfo(rune);

			// i is 1 only for the first entry, which becomes the selected rune right away.
			if(i == 1)
			{
				firstRuneController = runeCtrl;
				runeCtrl.changeRune();
			}

		}

		slotGrid.GetComponent<UIGrid>().Reposition();

		// The same first entry is changed again after 0.4 seconds through InvokeDelayed.
		Action callback = delegate() {
												firstRuneController.changeRune();
											};

		Util.GameExtensions.InvokeDelayed(this, callback, 0.4f);

		GameLog.Print("SET TUTORIAL RUNE");
	}

}
