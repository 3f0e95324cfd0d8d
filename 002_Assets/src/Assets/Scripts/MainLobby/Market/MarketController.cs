/*
 * Shows one market's product list in a grid and counts down to its next reset. On the first enable
 * the market kind is chosen from the GameObject's name. Each enable then asks the equip-char
 * manager's B for products, passing drawProductList as the callback that rebuilds the slots and
 * re-reads marketInfo. Update ticks the countdown every frame and, once the reset time has passed,
 * clears the grid and requests the list once more. A confirmed paid refresh, or a point market
 * with every slot sold, requests through C with the same callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using A;
using Util;

public class MarketController : MonoBehaviour {

	//Market Product Grid
	public UIGrid ProductGrid;
	public GameObject ProductSlotPrefab;
	//Market 정보
	public UILabel ExpiredAtLabel;
	public GameObject BuyMarketPopup;
	public UILabel RefreshCostLabel;

	private MarketInfo marketInfo;
	/// <summary>
	/// False until the first draw finishes, so the first draw leaves the draggable panel where it
	/// is and only later redraws reset it.
	/// </summary>
	private bool started =false;
	private List<GameObject> slot_list;
	/// <summary>
	/// Makes sure an expired countdown triggers only one reload; it is cleared again once the
	/// remaining time is zero or more.
	/// </summary>
	private bool is_reload = false;

	/// <summary>
	/// Stays empty when the object name matches none of the three markets; then OnEnable never
	/// requests data, marketInfo stays null and Update shows nothing.
	/// </summary>
	private string market_type = string.Empty;
	void Update() {
		updateRemainTime ();
	}

	private void setMarketType() {
		// The names must match exactly, including the "02_" prefix of the point market.
		if(gameObject.name == "BadgeShop") {
			market_type = MarketInfo.BADGE_MARKET;
		} else if(gameObject.name == "BlackMarket") {
			market_type = MarketInfo.BLACK_MARKET;
		} else if(gameObject.name == "02_PointMarket") {
			market_type = MarketInfo.POINT_MARKET;
		}
	}

	void OnEnable() {
		if(market_type == string.Empty) {
			setMarketType();
		}
		
		if(market_type != string.Empty)
			MainDataManager.GetEquipCharManager().B(market_type, drawProductList);
	}

	private void drawProductList(List<MarketProductInfo> product_list) {
		// marketInfo is read inside the callback, so the refresh cost, reset time and IS_NEW
		// always belong to the list just received.
		marketInfo = MainDataManager.GetEquipCharManager().gnq(market_type);

		if(RefreshCostLabel != null)
			RefreshCostLabel.text = marketInfo.REFRESH_COST.ToString("n0");

		// Also creates a fresh slot_list, which is null until this first runs, so it must come
		// before any slot is added.
		clearGrid();

		int index = 0;
		foreach (MarketProductInfo mp in product_list){
			GameObject slot = (GameObject)GameObject.Instantiate(ProductSlotPrefab);
			slot.transform.parent = ProductGrid.transform;
			slot.transform.localScale = new Vector3(1, 1, 1);
			slot.transform.localPosition = new Vector3(0, 0, -10);
			slot.GetComponent<MarketProductSlotController>().setProduct(mp);
			// Pointing every slot's radio root at this controller puts all slots in one NGUI radio
			// group, so checking one unchecks the others.
			slot.GetComponent<UICheckbox>().radioButtonRoot = this.gameObject.transform;

			slot_list.Add(slot);
			index++;
		}

		if(started) {
			UIDraggablePanel panel = ProductGrid.transform.parent.parent.GetComponent<UIDraggablePanel>();
			if(panel != null)
				panel.ResetPosition();
		}
		started = true;
		
		if(marketInfo.IS_NEW) {
			MainDataManager.GetEquipCharManager().GB(market_type);
		}

		ProductGrid.Reposition ();
		GameExtensions.ResetDraggablePanel (ProductGrid);
	}

	private void clearGrid() {
		GameExtensions.DestroyChildren (ProductGrid);
		slot_list = new List<GameObject>();
	}

	private void updateRemainTime() {
		if(ExpiredAtLabel != null) {
			if(marketInfo != null) {
				if(marketInfo.ResetTime != null) {
					TimeSpan ts = marketInfo.ResetTime.GetRemainingTime();
					double ms = ts.TotalSeconds; 
					if(ms >= 0) {
						is_reload = false;
						
						// With a day or more left only whole days are shown (1 day 3 h gives "01"
						// plus the suffix); otherwise 3 h 5 m 9 s shows as "03:05:09".
						if (ts.Days >= 1)
						{
							ExpiredAtLabel.text = string.Format("{0:D2} {1}", ts.Days, MR.B("일 후"));
						} else {
							ExpiredAtLabel.text = string.Format("{0:D2}:{1:D2}:{2:D2}", ts.Hours, ts.Minutes, ts.Seconds);
						}
					} else {
						// A negative remaining time means the market has reset: the grid is
						// emptied and one new request is sent, and is_reload blocks repeats on the
						// following frames.
						if(!is_reload) {
							is_reload = true;
							clearGrid();
							ExpiredAtLabel.text = MR.B("Loading...");
							MainDataManager.GetEquipCharManager().B(market_type, drawProductList);
						}
					}
				} else {
					ExpiredAtLabel.text = MR.B("Loading...");
				}
			}
		}
	}

	public void refreshMarket() {
		// "_COST_TYPE_" is replaced before "_COST_" because the longer placeholder begins with the
		// shorter one; the other order would break the type placeholder.
		GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(
			MR.B("_COST_TYPE_ _COST_개를 사용하여 상품 목록을 바꾸시겠습니까??").Replace("_COST_TYPE_", JR.C(marketInfo.REFRESH_COST_TYPE)).Replace("_COST_", string.Format("{0:n0}", marketInfo.REFRESH_COST)), onRefreshConfirmed);
	}
	
	public void openPopup(MarketProductInfo mp, Action<VLB> cb) {
		BuyMarketPopup.GetComponent<MarketPopupController>().openPopup(mp, cb);
	}

	public void closePopup() {
		BuyMarketPopup.GetComponent<MarketPopupController>().close();
		// Only the point market checks for a fully sold list when the popup closes.
		if(market_type == MarketInfo.POINT_MARKET) {
			checkSoldOut();
		}
	}

	private void checkSoldOut() {
		// Starts true, so an empty slot list or slots without a slot controller also count as sold
		// out and cause a new request.
		bool flag = true;
		foreach(GameObject obj in slot_list) {
			MarketProductSlotController mpsc = obj.GetComponent<MarketProductSlotController>();
			if(mpsc != null) {
				if(!mpsc.IS_SOLD) {
					flag = false;
					break;
				}
			}
		}

		if(flag) {
			MainDataManager.GetEquipCharManager().C(market_type, drawProductList);
		}
	}

	private void onRefreshConfirmed() {
		// When this check with the cost type and amount fails, a toast built from the cost type is
		// shown and no refresh request is sent.
		if (!JR.B(marketInfo.REFRESH_COST_TYPE, marketInfo.REFRESH_COST))
		{
			MainViewController.ToastAlert (JR.B(marketInfo.REFRESH_COST_TYPE));
			return;
		}
		MainDataManager.GetEquipCharManager().C(market_type, drawProductList);
	}
}
