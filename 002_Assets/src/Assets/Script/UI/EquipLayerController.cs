using UnityEngine;

// 영웅 정보의 장비 자리를 누르면 열리는 층: 그 영웅의 그 자리 (1~6, 5 는 장신구) 의 장비를 보여 준다
public class EquipLayerController : MonoBehaviour
{
	public EquipSlotController SlotController;

	public void setEquip(UnitInfo unit, int slotIndex)
	{
		gameObject.SetActive(true);
		if (SlotController != null && slotIndex != 5)
		{
			SlotController.slotIndex = slotIndex;
			SlotController.setUserItem(unit);
		}
	}
}
