/*
 * Switches the inventory screen between item, essence and grow-up views. initInventoryLayer
 * arrives by message when the inventory opens from the lobby. It returns to the item view and
 * resets sorting and tab state. Each show method enables one view's objects and disables the other
 * two views.
 */
using A;
using UnityEngine;

public class MenuInvenInitializer : MonoBehaviour
{
	public GameObject ItemLayer;
	public GameObject ItemInfoLayer;
	public GameObject ItemCountLayer;
	public UICheckbox ItemTabCheckbox;
	public GameObject EssenceLayer;
	public GameObject EssenceInfoLayer;
	public GameObject GrowUpLayer;
	public GameObject GrowUpListLayer;
	public UIPopupList EquipSort1;
	public UIPopupList EquipSort2;
	public UIPopupList MaterialSort;

	void Start()
	{
	}

	public void initInventoryLayer()
	{
		GameLog.Print("initInventory");
		this.showItemList();
		// Selects the first entry of each sort list, so none of the lists may be empty.
		this.EquipSort1.selection = this.EquipSort1.items[0];
		this.EquipSort2.selection = this.EquipSort2.items[0];
		// Asks ItemLayer, by message, to switch to its first tab.
		this.ItemLayer.SendMessage("setTab1");
		this.ItemTabCheckbox.isChecked = true;
		this.MaterialSort.selection = this.MaterialSort.items[0];
	}

	public void showItemList()
	{
		this.ItemLayer.SetActive(true);
		this.ItemInfoLayer.SetActive(true);
		this.ItemCountLayer.SetActive(true);
		this.GrowUpLayer.SetActive(false);
		this.GrowUpListLayer.SetActive(false);
		this.EssenceLayer.SetActive(false);
		this.EssenceInfoLayer.SetActive(false);
	}

	public void showEssenceList()
	{
		this.ItemLayer.SetActive(false);
		this.ItemInfoLayer.SetActive(false);
		this.ItemCountLayer.SetActive(false);
		this.GrowUpLayer.SetActive(false);
		this.GrowUpListLayer.SetActive(false);
		this.EssenceLayer.SetActive(true);
		this.EssenceInfoLayer.SetActive(true);
	}

	public void showGrowUpLayer()
	{
		this.ItemLayer.SetActive(false);
		this.ItemInfoLayer.SetActive(false);
		this.ItemCountLayer.SetActive(false);
		this.EssenceLayer.SetActive(false);
		this.EssenceInfoLayer.SetActive(false);
		this.GrowUpLayer.SetActive(true);
		this.GrowUpListLayer.SetActive(true);
	}
}
