/*
 * Shows the first-purchase popup only after the config value FIRST_PURCHASE_AOS_IMG returns a
 * non-empty image URL. Its buttons open the package or gem purchase popup and then close this one.
 */
using UnityEngine;

public class FirstPurchaseController : MonoBehaviour {

	public GameObject popupPackePurchase;
	public GameObject popupPurchaseGem;
	public UITexture imageTexture;

	void Start() {
	}

	public void closePopup() {
		gameObject.SetActive(false);
	}

	public void showFirstPurchase() {
		string config_key = "FIRST_PURCHASE_";
		config_key += "AOS";
		config_key += "_IMG";
		MainDataManager.GetDefineManager().B( config_key, _showProduct);
	}

	private void _showProduct(A.VLB result) {
		string url = result.STRING_VALUE;
		if (!string.IsNullOrEmpty(url)) {
			FQ.C(imageTexture, url, true);
			gameObject.SetActive(true);
		}
	}

	public void showPackagePurchase() {
		popupPackePurchase.SetActive(true);
		closePopup();
	}

	public void showPurchaseGem() {
		popupPurchaseGem.SetActive(true);
		closePopup();
	}
}
