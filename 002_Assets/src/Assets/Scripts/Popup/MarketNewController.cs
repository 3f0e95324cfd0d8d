/*
 * Every frame, shows or hides a market's new marker from MarketInfo.IS_NEW, for the badge or black
 * market chosen by marketType, once the matching gie check passes. While the marker is off and the
 * local reset time has passed, the manager's B is asked to reload that market. is_reload limits
 * this to one request until the reset time lies in the future again.
 */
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
		MarketInfo sb = null;
		bool is_open = false;
		switch(this.marketType){
		case MarketType.BADGE_MARKET:
			sb = MainDataManager.GetEquipCharManager().gnq(MarketInfo.BADGE_MARKET);
			is_open = MainDataManager.GetStageManager().gie("L_MARKET",1);
			break;
		case MarketType.BLACK_MARKET:
			sb = MainDataManager.GetEquipCharManager().gnq(MarketInfo.BLACK_MARKET);
			is_open = MainDataManager.GetStageManager().gie("MARKET",1);
			break;
		}

		if(sb == null){
			return;
		}
		if(sb.ResetTime == null){
			return;
		}

		if(!is_open){
			return;
		}

		this.newLayer.SetActive(sb.IS_NEW);

		if(sb.IS_NEW){
			return;
		}

		if(DateTime.Now > sb.ResetTime.LocalResetTime){
			if(!is_reload){
				is_reload = true;

				string storeKey = (marketType == MarketType.BADGE_MARKET)?MarketInfo.BADGE_MARKET:MarketInfo.BLACK_MARKET;
				
				MainDataManager.GetEquipCharManager().B(storeKey,(List<MarketProductInfo> list)=>{
				});
			}
		}else{
			is_reload = false;
		}
	}
}
