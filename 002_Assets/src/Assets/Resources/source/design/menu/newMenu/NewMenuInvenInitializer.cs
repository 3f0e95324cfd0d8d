/*
 * Switches the inventory screen between ItemLayer, EssenceLayer and GrowUpLayer, keeping exactly
 * one active. initInventoryLayer returns to items, selects the first sort entries and checks the
 * item tab.
 */
using A;
using UnityEngine;

public class NewMenuInvenInitializer : MonoBehaviour
{
	public GameObject ItemLayer;
	public GameObject EssenceLayer;
	public GameObject GrowUpLayer;
	public UICheckbox ItemTabCheckbox;
	public UIPopupList EquipSort1;
	public UIPopupList EquipSort2;
	public UIPopupList MaterialSort;

	void Start()
	{
	}

	public void initInventoryLayer()
	{
		this.showItemList();
		// The sort lists must not be empty, because their first entry is selected.
		this.EquipSort1.selection = this.EquipSort1.items[0];
		this.EquipSort2.selection = this.EquipSort2.items[0];
		this.ItemTabCheckbox.isChecked = true;
		this.MaterialSort.selection = this.MaterialSort.items[0];
	}

	public void showItemList()
	{
		this.ItemLayer.SetActive(true);
		this.GrowUpLayer.SetActive(false);
		this.EssenceLayer.SetActive(false);
	}

	public void showEssenceList()
	{
		this.ItemLayer.SetActive(false);
		this.GrowUpLayer.SetActive(false);
		this.EssenceLayer.SetActive(true);
	}

	public void showGrowUpLayer()
	{
		this.ItemLayer.SetActive(false);
		this.EssenceLayer.SetActive(false);
		this.GrowUpLayer.SetActive(true);
	}
}
