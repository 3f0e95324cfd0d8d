/*
 * Rebuilds the recipe grid for a unit and slot. It clears the grid, adds one prefab for every item
 * that the stage manager's B(unit, slot_idx) returns, gives each item and ParentObject to the
 * card's controller, and then lays out the grid and resets the scroll position.
 */
using UnityEngine;
using System.Collections.Generic;
using A;
using Util;

public class RecipeListController : MonoBehaviour {
    public UIGrid RecipeItemGrid;
    public GameObject RecipeItemPrefab;
	public GameObject ParentObject;

	public void setRecipeList(UnitInfo unit, int slot_idx) {
		GameExtensions.DestroyChildren(RecipeItemGrid);
		
		List<Item> itemList = MainDataManager.GetStageManager().B(unit, slot_idx);
		
		foreach (Item item in itemList) {
			GameObject obj = (GameObject)Instantiate(RecipeItemPrefab);
			obj.transform.parent = RecipeItemGrid.transform;
			obj.transform.localScale = new Vector3(1f, 1f, 1f);
			obj.transform.localPosition = new Vector3(0, 0, -10);
            // Every recipe card gets the same name, "ITEM_".
            obj.name = "ITEM_";

            obj.GetComponent<EquipRecipeMiniInfoController>().setItem(item);

            obj.GetComponent<EquipRecipeMiniInfoController>().setParentObject(ParentObject);
		}
		
		RecipeItemGrid.Reposition();
		
		// The grid's parent must carry a UIDraggablePanel. The scroll is reset after Reposition so
		// that it fits the new content.
		RecipeItemGrid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();
	}


}
