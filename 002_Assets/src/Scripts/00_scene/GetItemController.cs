/*
 * Lists the items from a battle result as selectable slots and sends the chosen index to the
 * ChattingManager object as SendSummonItemMessage. Update waits until Start has cached the manager
 * and setBattleResult has supplied a result, then requests the items once. Each returned Item
 * becomes a level-1 UserItem in its own slot under the grid, and the grid is repositioned after a
 * short delay. On close, the checked slot's name yields the index to send, and the object is
 * destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetItemController : MonoBehaviour {

	public GameObject ItemSlot;
	public GameObject slotGrid;

	private A.TBB unitDataMgr;
	private A.FLB battleResult;
	private bool start;
	/// <summary>
	/// Holds the last slot built until close replaces it with the checked one, so with no selection
	/// the final item is reported.
	/// </summary>
	private int pickedItemIdx;

	void Start () {
		unitDataMgr = MainDataManager.GetBattleManager();
		start = true;
	}

	void Update () {
		if(start) {
			if(battleResult != null) {
				start = false;
				loadItems();
			}
		}
	}

	public void setBattleResult(A.FLB br) {
		battleResult = br;
	}

	private void loadItems() {
		unitDataMgr.B(battleResult.ITEM, setItemList);
	}

	private void reposition() {
		UIGrid grid = slotGrid.GetComponent<UIGrid>();
		grid.Reposition();
	}

	private void setItemList(List<Item> itemList) {
		List<UserItem> userItemList = new List<UserItem>();
		foreach(Item item in itemList) {
			userItemList.Add(getUserItem(item));
		}
		setUserItemList(userItemList);
	}

	private UserItem getUserItem(Item item) {
		UserItem userItem = new UserItem();
		userItem.ITEM_IDX = item.ITEM_IDX;
		userItem.LEVEL = 1;
		return userItem;
	}

	private void setUserItemList(List<UserItem> userItemList) {
		foreach(UserItem userItem in userItemList) {
			makeMemberItemSlot(userItem);
		}
		Util.GameExtensions.InvokeDelayed(this, reposition, 0.1f);
	}

	private void makeMemberItemSlot(UserItem userItem) {
		GameObject go = (GameObject)Instantiate(ItemSlot);
		go.transform.parent = slotGrid.transform;
		go.transform.localScale = new Vector3(1, 1, 1);
		go.transform.localPosition = new Vector3(0, 0, -1);
		go.name = "UserItem_" + userItem.ITEM_IDX;
		pickedItemIdx = userItem.ITEM_IDX;

		if(go.GetComponent<UICheckbox>() != null) {
			go.GetComponent<UICheckbox>().radioButtonRoot = slotGrid.transform;
		}

		ItemController ctrl = go.GetComponent<ItemController>();
		ctrl.setUserItem(userItem);
		Util.GameExtensions.InvokeDelayed(this, reposition, 0.1f);
	}

	private void close() {
		foreach(Transform child in slotGrid.transform) {
			UICheckbox checkbox = child.GetComponent<UICheckbox>();
			if(checkbox != null && checkbox.isChecked) {
				// Strips the "UserItem_" prefix set in makeMemberItemSlot, so "UserItem_7" gives
				// 7. If several are checked, the last in child order wins.
				pickedItemIdx = int.Parse(child.name.Substring("UserItem_".Length));
			}
		}
		GameObject.Find("ChattingManager").SendMessage("SendSummonItemMessage", pickedItemIdx);
		Destroy(gameObject);
	}
}
