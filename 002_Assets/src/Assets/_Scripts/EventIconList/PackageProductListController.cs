/*
 * Builds a grid of summary entries for special products that can still be bought. drawList resets
 * the panel and requests the product list, and the list callback then rebuilds the grid's
 * children. The component also hides itself when nothing is listed. When exactly one product
 * remains, it opens that product's detail popup directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class PackageProductListController : MonoBehaviour {

	public UIGrid Grid;
	public GameObject ProductInfoPrefab;

	// Use this for initialization
	void Start () {

	}

	void OnEnable(){
		drawList();
	}

	void drawList(){
		Util.GameExtensions.ResetDraggablePanel(Grid);
		// The callback overload receives the product list, clears the grid and refills it.
		MainDataManager.instance.doWhenUserSpecialProduct(drawList);
	}

	void drawList(List<A.MMB> list){
		Util.GameExtensions.DestroyChildren(Grid);

		int cnt = 0;

		A.MMB pp = null;
		foreach(A.MMB product_info in list)
		{
			// Only products with purchases left are listed, so one with MAX_PURCHASE_CNT 0 never
			// appears.
			if(product_info.MAX_PURCHASE_CNT > product_info.PURCHASE_CNT)
			{
				GameObject clone = (GameObject)GameObject.Instantiate(ProductInfoPrefab);
				clone.transform.parent = Grid.transform;
				clone.transform.localPosition = new Vector3(0,0,-10);
				clone.transform.localScale = new Vector3(1,1,1);

				clone.SendMessage("setSummaryInfo", product_info);

				cnt++;
				pp = product_info;
			}
		}

		if(cnt == 0)
		{
			this.gameObject.SetActive(false);
		}

		// With a single entry, the list is skipped and the detail popup opens with the product pp
		// remembered in the loop.
		if(cnt == 1)
		{
			this.gameObject.SetActive(false);
			GameObject ss = GameObject.Find("00_Common");
			ss.GetComponent<MainViewController>().showPackageProductInfo().SendMessage("showPackageProduct", pp);
		}

		// Repositioning after all clones are added lays out every entry before the panel is reset.
		Grid.Reposition();
		Util.GameExtensions.ResetDraggablePanel(Grid);
	}
}
