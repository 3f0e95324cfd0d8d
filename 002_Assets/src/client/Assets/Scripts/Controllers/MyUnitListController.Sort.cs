using UnityEngine;
using System.Collections.Generic;
using A;

// MyUnitListController: 카드를 다 만든 뒤 유닛을 넣고 (drawload), 계열 (setHeroType) 과 정렬 (OnOrderChange) 로 보여 준다.
// 정렬 번호는 UnitInfo.CARD_NAME 의 것: 0 등급 높은 순, 1 등급 낮은 순, 2 레벨 높은 순, 3 레벨 낮은 순.
public partial class MyUnitListController {
	int order_idx = 0;

	void drawload() {
		List<UnitInfo> unitList = null;

		if (is_hero_list) {
			unitList = MainDataManager.GetBattleManager().gkp();
		} else {
			unitList = MainDataManager.GetBattleManager().glk();
		}

		foreach (UnitInfo unitInfo in unitList) {
			if (unitCardMap.ContainsKey(unitInfo.UNIT_SEQ)) {
				unitCardMap[unitInfo.UNIT_SEQ].setUnit(unitInfo);
			}
		}

		OnOrderChange(Sort2PopupList.selection);
	}

	void setHeroType(int job_type) {
		foreach (KeyValuePair<long, UnitCardController> pair in unitCardMap) {
			pair.Value.setDpJobtype(job_type);
		}

		UnitReposition();
	}

	void OnOrderChange(string selection) {
		sort2 = selection;

		if (selection == MR.B("등급 낮은 순")) {
			order_idx = 1;
		} else if (selection == MR.B("레벨 높은 순")) {
			order_idx = 2;
		} else if (selection == MR.B("레벨 낮은 순")) {
			order_idx = 3;
		} else {
			order_idx = 0;
		}

		foreach (KeyValuePair<long, UnitCardController> pair in unitCardMap) {
			pair.Value.setName(order_idx);
		}

		UnitReposition();
	}
}
