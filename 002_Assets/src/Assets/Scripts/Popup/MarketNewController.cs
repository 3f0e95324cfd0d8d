using UnityEngine;
using System;
using System.Collections.Generic;

using A;

public class MarketNewController : MonoBehaviour {
	public enum MarketType{
		BADGE_MARKET	=0,
		BLACK_MARKET	=1,
	};
	public GameObject newLayer;
	public MarketType marketType;

	private bool is_reload;

	void Start () {
	
	}

	void Update () {
		checkNew();
	}

	void checkNew(){
		if(newLayer == null){
			return;
		}
		StoreBasicInfo sb = null;
		bool is_open = false;
		switch(this.marketType){
		case MarketType.BADGE_MARKET:
			sb = MainDataManager.instance.getStoreBasicInfo(StoreBasicInfo.BADGE_MARKET);
			is_open = MainDataManager.instance.isLevelOpen("L_MARKET",1);
			break;
		case MarketType.BLACK_MARKET:
			sb = MainDataManager.instance.getStoreBasicInfo(StoreBasicInfo.BLACK_MARKET);
			is_open = MainDataManager.instance.isLevelOpen("MARKET",1);
			break;
		}

		if(sb == null){
			return;
		}
		if(sb.RESET_AT == null){
			return;
		}

		if(!is_open){
			return;
		}

		this.newLayer.SetActive(sb.IS_NEW);

		if(sb.IS_NEW){
			return;
		}

		if(DateTime.Now > sb.RESET_AT.DueAt){
			if(!is_reload){
				is_reload = true;

				string storeKey = (marketType == MarketType.BADGE_MARKET)?StoreBasicInfo.BADGE_MARKET:StoreBasicInfo.BLACK_MARKET;
				
				MainDataManager.instance.resetStoreProduct(storeKey,(List<A.StoreProductInfo> list)=>{
				});
			}
		}else{
			is_reload = false;
		}
	}
}
