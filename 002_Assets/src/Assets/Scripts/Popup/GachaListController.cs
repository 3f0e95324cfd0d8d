/*
 * Builds the summon product list once, on Start. Each SummonProductInfo from gmr with a non-zero
 * DP_ORDER gets a GachaHero instance under the grid, and the grid is then repositioned.
 */
using UnityEngine;
using System.Collections.Generic;

using A;
using Util;

public class GachaListController : MonoBehaviour {
	
	public GameObject gachaPrefab;
	public UIGrid gachaGrid;
	List<SummonProductInfo> summonPrdList = null;

	void Start(){
		this.drawProduct();
	}
	void Update () {
	}
	
	void drawProduct(){
		summonPrdList = MainDataManager.GetEquipCharManager().gmr();
		if(summonPrdList == null)
			return;
		if(gachaPrefab == null)
			return;
		if(gachaGrid == null)
			return;

		foreach(SummonProductInfo sav in summonPrdList){
			// DP_ORDER 0 keeps a product off the list; other products are named by order, e.g.
			// GACHA_03 for order 3.
			if(sav.DP_ORDER == 0){
				continue;
			}
			
			GameObject go = (GameObject) Instantiate(gachaPrefab);
				
			go.transform.parent = gachaGrid.transform;
			go.transform.localScale = new Vector3(1f,1f,1f);
			go.transform.localPosition = new Vector3(0f,0f,-10f);
			
			go.name = string.Format("GACHA_{0:D2}", sav.DP_ORDER);
			
			GachaHero g = go.GetComponent<GachaHero>();
			if(g != null){
				// target_key is set before setSummonProduct because later reloads and summons use
				// it.
				g.target_key = sav.TARGET_KEY;
				g.setSummonProduct(sav);
			}
			
		}
		GameExtensions.RepositionGrid(gachaGrid);
	}
}
