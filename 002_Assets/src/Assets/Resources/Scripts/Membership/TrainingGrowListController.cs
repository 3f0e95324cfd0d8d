/*
 * Shows the essences returned by gnt() as cards in GrowGrid and keeps each card in cardDic under
 * its ESSENCE_IDX so later calls can find it. selectGrow and checkGrow pass the choice to the
 * equip manager and tick only the matching card; setUserEssence refreshes one card with new data.
 */
using UnityEngine;
using System.Collections.Generic;
using A;
using Util;

public class TrainingGrowListController : MonoBehaviour 
{
	public UIGrid GrowGrid;
	public GameObject GrowPrefab;
	
	Dictionary<int, GameObject> cardDic;
	
	void Start () 
	{
		drawGrowList ();
	}
	
	void OnEnable()
	{
	}
	
	void drawGrowList()
	{
		GameExtensions.DestroyChildren(GrowGrid);
		cardDic = new Dictionary<int, GameObject>();
		List<UserEssence> list = MainDataManager.GetEquipCharManager().gnt();
		foreach(UserEssence ssb in list)
		{
			makeMonsterCard(ssb);
		}
		GrowGrid.Reposition();
		
	}
	
	void makeMonsterCard(UserEssence ue)
	{
		GameObject obj = GameObject.Instantiate(GrowPrefab) as GameObject;
		obj.transform.parent = GrowGrid.transform;
		obj.transform.localPosition = new Vector3(0, 0, -10);
		obj.transform.localScale = new Vector3(1,1,1);
		
		obj.SendMessage("setUserEssence", ue);
		obj.SendMessage("setChecked", false);
		// A duplicate ESSENCE_IDX replaces the dictionary entry, so the earlier card stays in the
		// grid but can no longer be reached.
		cardDic[ue.ESSENCE_IDX] = obj;
	}
	
	void selectGrow(int idx)
	{
		MainDataManager.GetEquipCharManager().H(idx);
		foreach(var pair in cardDic)
		{
			pair.Value.SendMessage("setChecked", pair.Key == idx);
		}
	}
	
	int selected_idx = 0;
	void checkGrow(int idx)
	{
		// Tapping the selected essence again clears the selection to 0: with 3 selected,
		// checkGrow(3) gives 0 and checkGrow(5) gives 5.
		if(selected_idx == idx)
			selected_idx = 0;
		else
			selected_idx = idx;
		
		MainDataManager.GetEquipCharManager().I(selected_idx);
		foreach(var pair in cardDic)
		{
			pair.Value.SendMessage("setChecked", pair.Key == selected_idx);
		}
	}
	
	public void setUserEssence(UserEssence uee)
	{
		cardDic[uee.ESSENCE_IDX].SendMessage ("setUserEssence", uee);
	}
}
