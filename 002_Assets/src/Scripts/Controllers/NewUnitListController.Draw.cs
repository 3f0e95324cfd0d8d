using UnityEngine;
using System.Collections.Generic;

// NewUnitListController: makeUnitCard 가 꺼 두고 만든 카드들을 켜고 줄을 맞춘다 (drawUnitList 가 잠시 뒤에 부른다)
public partial class NewUnitListController {
	void bln() {
		is_first = false;

		foreach (KeyValuePair<int, UnitCardController> pair in unitCardMap) {
			pair.Value.gameObject.SetActive(true);
		}

		UnitGrid.Reposition();
	}
}
