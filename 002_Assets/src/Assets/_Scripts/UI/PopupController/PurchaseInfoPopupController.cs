/*
 * Each time the popup is enabled, it requests wallet data and setPurchaseInfo writes the four
 * balances as whole numbers with group separators. For example, 1234567 becomes 1,234,567 under
 * en-US.
 */
using UnityEngine;
using A;
public class PurchaseInfoPopupController : MonoBehaviour {
	public UILabel CashGemLabel;
	public UILabel FreeGemLabel;
	public UILabel CashGoldLabel;
	public UILabel FreeGoldLabel;

	void OnEnable (){
		MainDataManager.instance.PurchaseInfo(setPurchaseInfo);
	}

	private void setPurchaseInfo(WalletInfo purchase_info){
		CashGemLabel.text = string.Format("{0:#,0}",purchase_info.CASH_GEM);
		FreeGemLabel.text = string.Format("{0:#,0}",purchase_info.FREE_GEM);
		CashGoldLabel.text = string.Format("{0:#,0}",purchase_info.CASH_GOLD);
		FreeGoldLabel.text = string.Format("{0:#,0}",purchase_info.FREE_GOLD);
	}
}
