using UnityEngine;
using System.Collections.Generic;

// LockedUnitListController: 계열 (OnHeroTypeChange) 과 정렬 (OnOrderChange). 정렬 번호는 카드 이름 (CARD_NAME) 의 것:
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

		// 계열 팝업의 선택: 0 모든 계열, 1 방어, 2 타격, 3 원거리, 4 마법, 5 회복
		void OnHeroTypeChange (string hero_type)
		{
				sort1 = hero_type;

				int job_type = 0;
				if (hero_type == A.MR.B ("방어계열")) {
						job_type = 1;
				} else if (hero_type == A.MR.B ("타격계열")) {
						job_type = 2;
				} else if (hero_type == A.MR.B ("원거리계열")) {
						job_type = 3;
				} else if (hero_type == A.MR.B ("마법계열")) {
						job_type = 4;
				} else if (hero_type == A.MR.B ("회복계열")) {
						job_type = 5;
				}

				if (unitCardMap == null) {
						return;
				}

				foreach (KeyValuePair<int, UnitCardController> pair in unitCardMap) {
						pair.Value.setDpJobtype (job_type);
				}

				UnitReposition ();
		}
}
