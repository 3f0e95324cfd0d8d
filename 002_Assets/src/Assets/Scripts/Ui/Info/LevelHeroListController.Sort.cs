using UnityEngine;
using System.Collections.Generic;
using A;

// LevelHeroListController: 정렬 (OnOrderChange). 정렬 번호는 카드 이름 (LVUP_CARD_NAME) 의 것:
// 0 등급 높은 순, 1 등급 낮은 순, 2 레벨 높은 순, 3 레벨 낮은 순.
public partial class LevelHeroListController {
	void OnOrderChange(string selection) {
		int order_idx = 0;

		if (selection == MR.B("등급 낮은 순")) {
			order_idx = 1;
		} else if (selection == MR.B("레벨 높은 순")) {
			order_idx = 2;
		} else if (selection == MR.B("레벨 낮은 순")) {
			order_idx = 3;
		}

		if (unitCardMap == null) {
			return;
		}

		foreach (KeyValuePair<long, UnitForLevelupController> pair in unitCardMap) {
			pair.Value.setName(order_idx);
		}

		HeroGrid.Reposition();
	}
}
