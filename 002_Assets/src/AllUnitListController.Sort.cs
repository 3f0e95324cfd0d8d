using System.Collections.Generic;
using A;

// AllUnitListController: 등급과 계열로 보여 주기 (setHeroRareNType) 와 정렬 (OnOrderChange).
// 등급 -1 은 전체, 계열 0 은 모든 계열. 정렬 번호는 UnitInfo.CARD_NAME 의 것: 0 등급 높은 순, 1 등급 낮은 순, 2 레벨 높은 순, 3 레벨 낮은 순.
public partial class AllUnitListController
{
	private void setHeroRareNType(int rare, int job_type)
	{
		this.sel_rare = rare;
		this.sel_job_type = job_type;
		if (this.unitCardMap == null)
		{
			return;
		}
		foreach (KeyValuePair<long, UnitCardController> pair in this.unitCardMap)
		{
			pair.Value.setHeroRareNType(rare, job_type);
		}
		this.UnitReposition();
	}

	private void OnOrderChange(string selection)
	{
		this.sort2 = selection;
		int order_idx = 0;
		if (selection == MR.B("등급 낮은 순"))
		{
			order_idx = 1;
		}
		else if (selection == MR.B("레벨 높은 순"))
		{
			order_idx = 2;
		}
		else if (selection == MR.B("레벨 낮은 순"))
		{
			order_idx = 3;
		}
		if (this.unitCardMap == null)
		{
			return;
		}
		foreach (KeyValuePair<long, UnitCardController> pair in this.unitCardMap)
		{
			pair.Value.setName(order_idx);
		}
		this.UnitReposition();
	}
}
