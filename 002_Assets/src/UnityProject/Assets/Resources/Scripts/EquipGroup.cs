// 장비 화면이 듣는 A.TBB 의 알림 (MainDataManager.addListener): 장비 목록이 바뀜, 레시피가 끝남 (레시피도 장비 목록을 바꿔 같은 알림을 낸다)
public static class EquipGroup {
	public static class TYPE {
		public const A.TBB.HZ EQUIP = A.TBB.HZ.O;
		public const A.TBB.HZ RECIPE = A.TBB.HZ.O;
	}
}
