/*
 * Shows an equipment piece and up to three recipes that produce it. setMainEquip records the
 * selection in MainDataManager and resets all node and parent layers. It asks MainItemLayer to
 * draw the piece by type, fills ParentLayers in recipe order, and turns on the node layer that
 * matches the recipe count. The showRecipe handlers open a recipe popup for the chosen recipe
 * together with the stored equip_seq. A CLOSE notification closes the screen only while it is
 * active.
 */
using UnityEngine;
using System.Collections.Generic;

public class UpgradeEquipInfoController : MonoBehaviour {
	public GameObject MainItemLayer;
	
	public UIGrid SrcGrid;
	
	public GameObject[] ParentLayers;

	public GameObject Node1Layer;
	public GameObject Node2Layer;
	public GameObject Node3Layer;

	private List<A.RecipeInfo> recipe_list;
	
	private long equip_seq;

	// Use this for initialization
	void Start () {
		MainDataManager.instance.addListener(MainDataManager.CallListType.CLOSE, gameObject, cbClose);
	}

	public void setMainEquip(string type, int idx, long equip_seq)
	{
		MainDataManager.instance.updateSelectEquip(type, idx, equip_seq);
		this.equip_seq = equip_seq;

		Node1Layer.SetActive(false);
		Node2Layer.SetActive(false);
		Node3Layer.SetActive(false);

		ParentLayers[0].SetActive(false);
		ParentLayers[1].SetActive(false);
		ParentLayers[2].SetActive(false);

		// Types other than ITEM, ACCESSORY or ESSENCE send nothing to MainItemLayer.
		if (type == "ITEM") 
		{
			MainItemLayer.SendMessage("setItem", idx);
		}
		else if (type == "ACCESSORY") {
			MainItemLayer.SendMessage("setAccessory", idx);
		}
		else if (type == "ESSENCE") {
			MainItemLayer.SendMessage("setEssence", idx);
		}

		recipe_list = MainDataManager.instance.getRecipeByResult(type, idx);

		int i = 0;
		// Each recipe takes the next parent layer, so more than three recipes go beyond the three
		// layers reset above.
		foreach (A.RecipeInfo recipe in recipe_list)
		{
			setRecipeParent(ParentLayers[i], recipe);
			
			i++;
		}

		// Picks the node layer for one, two or three recipes; zero recipes leave every node layer
		// hidden.
		switch (recipe_list.Count) {
		case 1:
			Node1Layer.SetActive(true);;
			break;
		case 2:
			Node2Layer.SetActive(true);;
			break;
		case 3:
			Node3Layer.SetActive(true);;
			break;
		}

		SrcGrid.Reposition();
	}



	void setRecipeParent(GameObject srcLayer, A.RecipeInfo recipe)
	{
		srcLayer.SetActive(true);

		// Shows the recipe's RESULT_IDX with the setter that matches its type; any other type
		// leaves the layer active but unfilled.
		if (recipe.RECIPE_TYPE == "ITEM")
		{
			srcLayer.GetComponent<RecipeMiniInfoController>().setItem(recipe.RESULT_IDX);
		}
		else if(recipe.RECIPE_TYPE == "ESSENCE")
		{
			srcLayer.GetComponent<RecipeMiniInfoController>().setEssence(recipe.RESULT_IDX);
		}
		else if(recipe.RECIPE_TYPE == "ACCESSORY")
		{
			srcLayer.GetComponent<RecipeMiniInfoController>().setAccessory(recipe.RESULT_IDX);
		}
	}


	void showRecipe1()
	{
		MainDataManager.instance.updateSelectRecipe(recipe_list[0]);
		
		GameObject.Find("00_Common").GetComponent<MainViewController>().showRecipe(gameObject.transform.parent.gameObject).GetComponent<RecipePopupController>().setUpgradeRecipe(recipe_list[0], this.equip_seq);
	}

	void showRecipe2()
	{
		MainDataManager.instance.updateSelectRecipe(recipe_list[1]);
		
		GameObject.Find("00_Common").GetComponent<MainViewController>().showRecipe(gameObject.transform.parent.gameObject).GetComponent<RecipePopupController>().setUpgradeRecipe(recipe_list[1], this.equip_seq);
	}

	void showRecipe3()
	{
		MainDataManager.instance.updateSelectRecipe(recipe_list[2]);

		GameObject.Find("00_Common").GetComponent<MainViewController>().showRecipe(gameObject.transform.parent.gameObject).GetComponent<RecipePopupController>().setUpgradeRecipe(recipe_list[2], this.equip_seq);
	}



	void closeUpgrade()
	{
		// Clears the selected recipe before the screen goes away.
		MainDataManager.instance.updateSelectRecipe(null);

		Destroy(gameObject);
	}

	void cbClose()
	{
		if(this.gameObject.activeInHierarchy)closeUpgrade();
	}
}
