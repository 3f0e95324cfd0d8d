/*
 * Builds one slot per store product inside an NGUI grid. getProductList passes the store type and
 * cbGetProductList to B on the equip-char manager. The callback clears the grid, instantiates the
 * slot prefab for each StoreProductInfo, hands each product to its BuyProductSlotController and
 * then repositions the grid. The idx field is shared: clearProductList resets it, and makeSlot
 * reads it for the slot name and then increments it.
 */
using UnityEngine;
using System.Collections.Generic;
using Util;

public class BuyProductController : MonoBehaviour
{
    public UIGrid grid;
    public GameObject slot;

    private int idx;

	// Use this for initialization
	void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

    private void OnEnable()
    {

    }

    public void getProductList(string store_type)
    {
        MainDataManager.GetEquipCharManager().B(store_type, cbGetProductList);
    }

    private void cbGetProductList(List<A.StoreProductInfo> list)
    {
        // Clearing first means a repeated call replaces the slots instead of adding to them, and
        // naming restarts at Slot_00.
        clearProductList();

        foreach (A.StoreProductInfo product in list)
        {
            makeSlot(product);
        }
        // makeSlot places every slot at the same local position, so this call is what spreads them
        // out once all are parented.
        grid.Reposition();
    }

    private void makeSlot(A.StoreProductInfo product)
    {
        GameObject go = (GameObject)Instantiate(slot);
        go.transform.parent = grid.transform;
        go.transform.localScale = new Vector3(1, 1, 1);
        go.transform.localPosition = new Vector3(0, 0, -10);

        BuyProductSlotController script = go.GetComponent<BuyProductSlotController>();
        script.gameObject.name = "Slot_" + fillZero(idx);
        script.setProductInfo(product);

        idx++;
    }

    private void clearProductList()
    {
        GameExtensions.DestroyChildren(grid);
        idx = 0;
    }

    // for naming
    private string fillZero(int idx)
    {
        // Keeps the last two characters: idx 5 gives "005" and then "05"; idx 123 gives "00123"
        // and then "23".
        string s = "00" + idx;
        return s.Substring(s.Length - 2);
    }
}
