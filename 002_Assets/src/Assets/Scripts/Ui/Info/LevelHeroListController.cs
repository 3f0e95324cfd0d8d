/*
 * Shows units for levelling with an experience map. On enable, the sort popups are reset to their
 * defaults and cbUnitLevelupExp is passed to the battle manager's B. The list is drawn when the
 * callback receives the map, and units above level 30 get no card. closePopup asks the essence
 * info panel to recheck its count before hiding.
 */
using UnityEngine;
using System.Collections.Generic;
using A;
using Util;

public partial class LevelHeroListController : MonoBehaviour {
	
	public UIGrid HeroGrid;
	public GameObject LevelUpHeroPrefab;

	public UIPopupList SortPopup1List;
	public UIPopupList SortPopup2List;

	Dictionary<string, int> expMap;

	void OnEnable() {
		SortPopup1List.selection = MR.B("전체");
		SortPopup2List.selection = MR.B("레벨 낮은 순");
		MainDataManager.GetBattleManager().B (cbUnitLevelupExp);
	}
	
	void cbUnitLevelupExp(Dictionary<string, int> expMap) {
		this.expMap = expMap;
		drawHeroList ();
	}
	
	Dictionary<long, UnitForLevelupController> unitCardMap;
	void drawHeroList() {
		GameExtensions.DestroyChildren(HeroGrid);

		unitCardMap = new Dictionary<long, UnitForLevelupController>();

		List<UnitInfo> list = MainDataManager.GetBattleManager().gls ();
		int total_count = 0;
		
		foreach (UnitInfo unit in list) {
			// 레벨 상한선 체크
			if (unit.LEVEL > 30) continue;
			
			GameObject obj = (GameObject)Instantiate(LevelUpHeroPrefab);
			obj.transform.parent = HeroGrid.transform;
			obj.transform.localScale = new Vector3(1, 1, 1);
			obj.transform.localPosition = new Vector3(0, 0, -10);
			// Each card receives the exp map before its unit.
			obj.SendMessage("setExpMap", expMap);
			obj.SendMessage("setUnit", unit);
			
			total_count++;
			
			// Cards are keyed by UNIT_SEQ; a repeated seq replaces the earlier entry.
			unitCardMap[unit.UNIT_SEQ] = obj.GetComponent<UnitForLevelupController>();
		}

		// Applies the same order label that OnEnable sets on SortPopup2List.
		OnOrderChange (MR.B("레벨 낮은 순"));

		HeroGrid.Reposition ();
		GameExtensions.ResetDraggablePanel (HeroGrid);
	}

	void closePopup() {
		// Lets the essence list reselect if the shown material's count has reached 0.
		RR.B("Camera/06_01_Inventory/Left/Info_Material").GetComponent<InvenEssenceInfoController>().checkGrowMaterialSize();
		gameObject.SetActive (false);
	}
}
