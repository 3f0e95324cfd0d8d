using UnityEngine;
using System.Collections.Generic;

// LockedUnitListController: 정렬 (OnOrderChange). 정렬 번호는 카드 이름 (CARD_NAME) 의 것:
// 0 등급 높은 순, 1 등급 낮은 순, 2 레벨 높은 순, 3 레벨 낮은 순.
public partial class LockedUnitListController
{
		void OnOrderChange (string selection)
		{
				sort2 = selection;

				if (selection == A.MR.B ("등급 낮은 순")) {
						order_idx = 1;
				} else if (selection == A.MR.B ("레벨 높은 순")) {
						order_idx = 2;
				} else if (selection == A.MR.B ("레벨 낮은 순")) {
						order_idx = 3;
				} else {
						order_idx = 0;
				}

				if (unitCardMap == null) {
						return;
				}

				foreach (KeyValuePair<int, UnitCardController> pair in unitCardMap) {
						pair.Value.setName (order_idx);
				}

				UnitReposition ();
		}
}
