/*
 * Fills a row of pre-placed ItemBookInfoController cells one at a time, with plain items,
 * accessories or essences. Every Add method takes the next unused cell, activates it, fills it
 * with its data and links the detail controller. Each also makes the row's grandparent the
 * checkbox radio root, so cells across all rows under it act as one radio group.
 */
using UnityEngine;


public class RowItem : MonoBehaviour
{
	public ItemBookInfoController[] itemControllers;
	/// <summary>
	/// Index of the next cell to hand out. It is only incremented here, so once every element of
	/// itemControllers is used, the next Add call indexes past the array and throws.
	/// </summary>
	int index = 0;

	public ItemBookInfoController AddItem(Item item, int slotIndex, ItemDetailInfoController controller)
	{
		ItemBookInfoController itemCtrl = itemControllers[index];
		index++;
		itemCtrl.gameObject.SetActive(true);
		itemCtrl.setItemInfo(item);
		itemCtrl.setItemInfoController(controller);

		if(itemCtrl.GetComponent<UICheckbox>() != null) {
			itemCtrl.GetComponent<UICheckbox>().radioButtonRoot = gameObject.transform.parent.parent;
		}

		return itemCtrl;
	}

	/// <summary>
	/// The data is the same as in the overload below, but this one links through
	/// setItemInfoController, while the AccDetailInfoController overload uses setAccInfoController.
	/// </summary>
	public ItemBookInfoController AddAccessoryItem(A.BMB accessory, int slotIndex, ItemDetailInfoController controller)
	{
		ItemBookInfoController itemCtrl = itemControllers[index];
		index++;
		itemCtrl.gameObject.SetActive(true);
		itemCtrl.setAccessoryInfo(accessory);
		itemCtrl.setItemInfoController(controller);

		if(itemCtrl.GetComponent<UICheckbox>() != null) {
			itemCtrl.GetComponent<UICheckbox>().radioButtonRoot = gameObject.transform.parent.parent;
		}

		return itemCtrl;
	}

	public ItemBookInfoController AddAccessoryItem(A.BMB accessory, int slotIndex, AccDetailInfoController controller)
	{
		ItemBookInfoController itemCtrl = itemControllers[index];
		index++;
		itemCtrl.gameObject.SetActive(true);
		itemCtrl.setAccessoryInfo(accessory);
		itemCtrl.setAccInfoController(controller);

		if(itemCtrl.GetComponent<UICheckbox>() != null) {
            itemCtrl.GetComponent<UICheckbox>().radioButtonRoot = gameObject.transform.parent.parent;
		}

		return itemCtrl;
	}


	public ItemBookInfoController AddEssenceItem(A.VMB essence, int slotIndex, EssenceInfoController controller)
	{
		ItemBookInfoController itemCtrl = itemControllers[index];
		index++;
		itemCtrl.gameObject.SetActive(true);
		itemCtrl.setEssenceInfo(essence);
		itemCtrl.setEssenceInfoController(controller);

		if(itemCtrl.GetComponent<UICheckbox>() != null) {
            itemCtrl.GetComponent<UICheckbox>().radioButtonRoot = gameObject.transform.parent.parent;
		}

		return itemCtrl;
	}

    public void onClick(bool selected)
    {
	}
}
