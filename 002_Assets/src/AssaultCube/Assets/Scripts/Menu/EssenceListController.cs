/*
 * Rebuilds a two-column grid of essence slots each time the object is enabled. It fetches the
 * current essence list from the equip manager and destroys the grid's existing children. It then
 * instantiates one slot prefab per entry, places it by its index, and passes the entry to the slot
 * by message.
 */
using UnityEngine;
using System.Collections.Generic;
using A;
using Util;
public class EssenceListController : MonoBehaviour {
	public GameObject slotGrid;
	public GameObject essenceSlotPrefab;
	List<UserEssence> userEssenceList;
	private float cellWidth;
	void OnEnable() {
		setEssenceList();
	}
	void OnDisable() {}
	void Start() {}

	void setEssenceList() {
		drawItemList();
	}

	void drawItemList() {
		userEssenceList = MainDataManager.GetEquipCharManager().gmu();
		GameExtensions.DestroyChildren(slotGrid);
		for (int i=0;i<userEssenceList.Count;i++) {
			UserEssence userEssence = userEssenceList[i];
			makeEssenceSlot(userEssence, i);
		}
	}

	
	void makeEssenceSlot(UserEssence userEssence, int idx) {
		// The cell width is read from the grid once, on the first slot built, and cached; 0 means
		// it has not been read yet.
		if (cellWidth == 0) {
			cellWidth = slotGrid.GetComponent<UIGrid>().cellWidth;
		}
		// Slots fill left to right in pairs: index 3 gives column 3%2 = 1 (x = cellWidth) and row
		// 3/2 = 1 (y = -85).
		float posX = idx%2*cellWidth;
		float posY = idx/2*-85;

		GameObject slot = (GameObject) Instantiate(essenceSlotPrefab);
		slot.transform.parent = slotGrid.transform;
		slot.transform.localPosition = new Vector3 (posX, posY, -10);
		slot.transform.localScale = new Vector3 (1,1,1);
		slot.SendMessage("setUserEssence",userEssence);
	}
}
