using UnityEngine;
using System.Collections.Generic;

// SellEquipListController 의 나머지: 팔 장비를 고르고 (목록의 칸이 selectUserEquip 을 보낸다) 고른 것과 판매 금액을 보여 준다
public partial class SellEquipListController {

	// 팔 장비를 넣거나 뺀다 (null 이면 모두 뺀다)
	public void selectUserEquip(UserEquip userEquip) {
		if (userEquip == null || selDic == null) {
			selDic = new Dictionary<string, bool> ();
			SelectedList = new List<UserEquip> ();
		}
		if (userEquip != null) {
			if (selDic.ContainsKey (userEquip.KEY)) {
				selDic.Remove (userEquip.KEY);
				SelectedList.RemoveAll (delegate (UserEquip ue) { return ue.KEY == userEquip.KEY; });
			} else {
				selDic [userEquip.KEY] = true;
				SelectedList.Add (userEquip);
			}
		}

		UserEquipMiniInfoController.showUserEquips (SelectedEquipGrid, SelEquipPrefab, SelectedList);

		getSellCost ();
	}
}
