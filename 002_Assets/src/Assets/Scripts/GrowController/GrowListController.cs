/*
 * Builds a grid with one slot per UserEssence from the gmu list of the equip char manager, and
 * marks one slot as checked. It rebuilds whenever MainDataManager fires its exp callback. cardDic
 * maps ESSENCE_IDX to a slot so that selection and later updates can reach a slot by index.
 */
using UnityEngine;
using System.Collections.Generic;

using A;
using Util;

public class GrowListController : MonoBehaviour {

	public UIGrid GrowGrid;
	public GameObject GrowPrefab;
	
	private Dictionary<int, GameObject> cardDic;
	
	// Use this for initialization
	void Start () {

		MainDataManager.instance.addExpCallback (cbUnitLevelupExp);
	}

	void OnEnable() {
	}

	/// <summary>
	/// The exp map is ignored; any callback redraws the whole list.
	/// </summary>
	void cbUnitLevelupExp(Dictionary<string, int> expMap) {
		drawGrowList ();
	}

	void drawGrowList () {
		GameExtensions.DestroyChildren(GrowGrid);
		
		cardDic = new Dictionary<int, GameObject>();
		
		List<UserEssence> essList = MainDataManager.GetEquipCharManager().gmu();
		
		foreach(UserEssence ess in essList) {
			makeMonsterCard(ess);
		}

		// With an empty list nothing is checked and the stored selection index is left as it was.
		if (essList.Count > 0) {
			selectGrow (essList [0].ESSENCE_IDX);
		}
		
		GrowGrid.Reposition();
	}
	
	void makeMonsterCard(UserEssence ue) {
		GameObject unitCard = (GameObject)GameObject.Instantiate(GrowPrefab);
		unitCard.transform.parent = GrowGrid.transform;
		unitCard.transform.localPosition = new Vector3(0, 0, -10);
		unitCard.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

		unitCard.SendMessage("setUserEssence",ue);
		unitCard.SendMessage("setChecked", false);
		
		// The map is rebuilt on each draw; with a duplicate ESSENCE_IDX only the last slot stays
		// reachable.
		cardDic[ue.ESSENCE_IDX] = unitCard;
	}
	
	void selectGrow(int idx) {
		MainDataManager.GetEquipCharManager().setSelectUserEssenceIdx(idx);
		
		foreach(KeyValuePair<int, GameObject> pair in cardDic) {
			pair.Value.SendMessage("setChecked", (pair.Key==idx));
		}
	}

	public void setUserEssence(UserEssence uee) {
		// The Dictionary indexer throws if the last draw made no slot for this index.
		cardDic[uee.ESSENCE_IDX].SendMessage ("setUserEssence", uee);
	}
}
