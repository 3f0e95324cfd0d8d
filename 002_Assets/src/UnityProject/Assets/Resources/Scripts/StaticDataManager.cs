// 장비 목록의 거르기와 정렬의 값들
public static class StaticDataManager {
	// 장비의 계열 (UserEquip.JOB_TYPE: 아이템은 직업 계열, 장신구는 10)
	public enum EQUIP_TYPE {
		DEFENSE = 1,
		PHYSIC = 2,
		RANGE = 3,
		MAGIC = 4,
		HEAL = 5,
		ACCESSORY = 10,
	}

	// 장비 정렬 (UserEquip.CompareTo 의 order_idx)
	public enum SORT_EQUIP_ORDER {
		GRADE_HIGH = 0,
		GRADE_LOW = 1,
		LEVEL_HIGH = 2,
		LEVEL_LOW = 3,
	}
}
