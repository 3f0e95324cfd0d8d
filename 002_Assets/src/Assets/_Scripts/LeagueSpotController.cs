/*
 * Shows a league surprise-offer popup: showSpot looks up the product seq for LEAGUE and builds a
 * config key from it. When that key yields a non-empty image URL, the matching store product is
 * cached, the image is loaded and the popup is activated. Buying asks for confirmation first and
 * then opens the Payment popup.
 */
using UnityEngine;

public class LeagueSpotController : MonoBehaviour {

	public UITexture imageTexture;
	private A.StoreProductInfo product = null;
	private int product_seq;
	/// <summary>
	/// Store seq that is paired with product_seq to look up the cached product.
	/// </summary>
	private int store_seq = 23;
	
	void Start() {

	}

	public void closePopup() {
		gameObject.SetActive(false);
	}

	public void buySpot() {
		GameObject.Find("00_Common").GetComponent<MainViewController>().confirm("해당 상품을 구매하시겠습니까?".Localize(), _buySpot);
	}

	public void _buySpot() {
		MainDataManager.instance.showPopup("Payment");
	}

	private void _buySpotEnd(A.VLB ret) {
		if (ret.RESULT) {
			MainDataManager.instance.insertUpdateRecvList(E_UPDATE_RECV_LIST.TOPMenu);
			GameObject.Find("00_Common").GetComponent<MainViewController>().alert("구매하신 상품들이 메시지로 발송되었습니다.".Localize(), closePopup);
		} else {
			GameObject.Find("00_Common").GetComponent<MainViewController>().alert("구매 중 오류가 발생했습니다.".Localize(), closePopup);
		}
	}

	public void showSpot() {
		product_seq = MainDataManager.instance.getRecvFBS().GetSurpriseProductSeq("LEAGUE");
		// E.g. product seq 5 gives the key PURCHASE_SRP_LEAGUE_5_AOS_IMG.
		string config_key = "PURCHASE_SRP_LEAGUE_" + product_seq + "_" ;
		config_key += "AOS";
		config_key += "_IMG";
		MainDataManager.instance.getIxmetroCSV( config_key, _showProduct);
	}

	private void _showProduct(A.VLB result) {
		string url = result.STRING_VALUE;
		if (!string.IsNullOrEmpty(url)) {
			product = MainDataManager.instance.getProductBySeq(store_seq, product_seq);
			FQ.B(imageTexture, url, true);
			gameObject.SetActive(true);
		}
	}
}
