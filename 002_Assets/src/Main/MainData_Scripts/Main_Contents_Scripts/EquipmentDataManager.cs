using System.Collections.Generic;

// 장비를 영웅이 낄 수 있는지 본다 (StageManager 의 장비 표로).
public static class EquipmentDataManager
{
	// 그 장비가 그 영웅이 그 슬롯에 낄 수 있는 장비들 가운데 있는가
	public static bool validationEquip(UnitInfo unit, UserItem equip)
	{
		Item item = equip.ITEM;
		if (item == null)
		{
			return false;
		}
		List<Item> wearable = MainDataManager.GetStageManager().B(unit, item.SLOT);
		return wearable.Exists(delegate(Item candidate) { return candidate.ITEM_IDX == item.ITEM_IDX; });
	}
}
