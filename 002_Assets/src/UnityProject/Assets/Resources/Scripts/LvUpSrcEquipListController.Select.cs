using UnityEngine;
using System.Collections.Generic;

// LvUpSrcEquipListController 의 나머지: 재료 장비를 고르고 (목록의 칸이 selectUserEquip 을 보낸다) 고른 것을 보여 준다
public partial class LvUpSrcEquipListController {

	// 재료 장비를 넣거나 뺀다 (null 이면 모두 뺀다), 그리고 얻는 경험치와 비용을 다시 센다
	public void selectUserEquip(UserEquip userEquip) {
		if (userEquip == null || selDic == null) {
			selDic = new Dictionary<string, UserEquip> ();
		}
		if (userEquip != null) {
			if (selDic.ContainsKey (userEquip.KEY)) {
				selDic.Remove (userEquip.KEY);
			} else {
				selDic [userEquip.KEY] = userEquip;
			}
		}

		SelectedList = new List<UserEquip> (selDic.Values);

		UserEquipMiniInfoController.showUserEquips (SelectedEquipGrid, SelEquipPrefab, SelectedList);

		getEnchantExp ();
	}
}
