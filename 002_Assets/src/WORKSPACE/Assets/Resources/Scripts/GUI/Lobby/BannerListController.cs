/*
 * Rebuilds the lobby banner grid. It first adds one banner per package product that can still be
 * bought. Then, inside the getNotifications callback, it adds up to two non-movie LOBBY notices
 * while fewer than nine banners exist. Each banner gets its running index through setIdx before
 * its data, so its delayed load uses that index.
 */
using UnityEngine;
using System.Collections.Generic;
using A;
using Util;

public class BannerListController : MonoBehaviour {	
	public UIGrid Grid;
	public GameObject ProductInfoPrefab;
	int d_cnt;
	// Use this for initialization
	void Start () {		
	}
	void OnEnable(){
	}
	
	void drawList(){
		GameExtensions.DestroyChildren(Grid);
		List<MMB> list = MainDataManager.instance.getPackageProducts();
      
		d_cnt = 0;
		MMB firstNoti = null;
		List<BannerInfo> bl = new List<BannerInfo>();
		foreach(MMB pp in list){
			// Products whose purchase count has reached the maximum are skipped.
			if(pp.MAX_PURCHASE_CNT > pp.PURCHASE_CNT){
				GameObject item = (GameObject)Instantiate(ProductInfoPrefab);				
				item.transform.parent = Grid.transform;
				item.transform.localPosition = new Vector3(0f, 0f, -10f); 
				item.transform.localScale = new Vector3(1f, 1f, 1f);
				item.SendMessage("setIdx", d_cnt);
				item.SendMessage("setSummaryInfoDelay", pp);
				// Names are zero-padded to three digits, so index 7 gives BANNER_007.
				item.name = "BANNER_" + d_cnt.ToString("000");
				d_cnt ++;
				if(firstNoti == null)
					firstNoti = pp;
				BannerInfo bannerInfo = new BannerInfo();
				bannerInfo.PP = pp;
				bl.Add(bannerInfo);
			}		
		}		
	
		// The callback keeps using d_cnt, so notices continue the numbering after the products.
		MainDataManager.instance.getNotifications("LOBBY", noti=>{
			int cnt = 0;
			foreach(ULB un in noti){
				if(un.TYPE.Equals(ULB.MOVIE))
					continue;
				// cnt > 1 stops after two notices, and d_cnt >= 9 stops once nine banners exist.
				// With eight products, only one notice is added.
				if(cnt > 1)
					break;
				if(d_cnt >= 9){ 
					break;
				}
				
				GameObject item = (GameObject)Instantiate(ProductInfoPrefab);
				item.transform.parent = Grid.transform;
				item.transform.localPosition = new Vector3(0f, 0f, -10f); 
				item.transform.localScale = new Vector3(1f, 1f, 1f);
				item.SendMessage("setIdx", d_cnt);
				item.SendMessage("setSummaryInfoDelay", un);
				item.name = "BANNER_" + d_cnt.ToString("000");
				d_cnt ++;
				cnt++;
				
				BannerInfo bannerInfo = new BannerInfo();
				bannerInfo.NOTI = un;
				bl.Add(bannerInfo);
			}
		});		
	}	
}
