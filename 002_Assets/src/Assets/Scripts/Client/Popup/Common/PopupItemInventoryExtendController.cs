/*
 * Handles the popup that extends the item bag. Start fills the static description and amount
 * labels from the fixed data table. OnEnable refreshes the current cost and bag count each time
 * the popup opens. extendItemInventory either shows a toast or sends the request with
 * _extendItemInventory as callback; that callback stores the returned value as the next cost,
 * shows a toast and closes the popup.
 */
using UnityEngine;

/// <summary>
/// 아이템 인벤토리 확장
/// </summary>
public class ItemInventoryExtendController : MonoBehaviour {

	public UILabel costLabel;
	public UILabel descLabel;

	public GameObject[] checkLayers;

	public UILabel extendLabel;

	public UILabel bagCountLabel;

	void Start(){
		// Runs once, so the extend count is read from the fixed table only the first time, e.g. a
		// count of 5 gives "x5" on the extend label.
		this.descLabel.text = GameCore.Localizer.Translate("장비 가방 __CNT__칸을 확장하시겠습니까?").Replace("__CNT__", MainDataManager.instance.getFixedDataTable().itemBagExtendCount.ToString());
		this.extendLabel.text = "x" + MainDataManager.instance.getFixedDataTable().itemBagExtendCount;
	}

	void OnEnable () {
		A.UserInfo userInfo = MainDataManager.GetEquipCharManager().gmp();
		int costValue = userInfo.ITEM_BAG_EXTEND_COST;
		// Read on every enable so that the cost stored by the last extension appears; "n0" groups
		// digits, e.g. 12000 becomes "12,000".
		this.costLabel.text = string.Format("{0:n0}", costValue);
		this.bagCountLabel.text = GameCore.Localizer.Translate("(현재 _COUNT_/최대 _COUNTMAX_)").Replace("_COUNT_", userInfo.ITEM_COUNT.ToString()).Replace("_COUNTMAX_", MainDataManager.instance.getFixedDataTable().itemBagMaxCount.ToString()); 
	}

	public void extendItemInventory(){

		A.UserInfo userInfo = MainDataManager.GetEquipCharManager().gmp();
		int costValue = userInfo.ITEM_BAG_EXTEND_COST;
		
		// When A.JR.B returns false for GEM and the cost, a toast with translated text from
		// A.JR.B("GEM") is shown and no request is sent.
		if(!A.JR.B("GEM", costValue)){			
			MainViewController.ToastAlert(GameCore.Localizer.Translate(A.JR.B("GEM")));
		}else {
			MainDataManager.GetEquipCharManager().D(new A.MEB.ZBB(_extendItemInventory));
		}
	}

	private void _extendItemInventory(A.VLB rest){
		A.UserInfo userInfo = MainDataManager.GetEquipCharManager().gmp();
		
		// The result code is parsed and stored as the next extension cost.
		userInfo.ITEM_BAG_EXTEND_COST = safeInt(rest.RESULT_CODE);
		MainViewController.ToastAlert(GameCore.Localizer.Translate("장비 가방을 _EXTEND_CNT_칸 확장하였습니다.").Replace("_EXTEND_CNT_",MainDataManager.instance.getFixedDataTable().itemBagExtendCount.ToString()));
		this._closePop();
	}

	/// <summary>
	/// Returns the parsed number, or 0 when parsing fails, because TryParse sets the out value to 0
	/// on failure.
	/// </summary>
	private int safeInt(string value){
		int val = 0;
		bool success = int.TryParse( value, out val);			
		return val;
	}

	/// <summary>
	/// Hides every check layer before hiding the popup itself, so none are left on when it opens
	/// again.
	/// </summary>
	private void _closePop(){
		foreach(GameObject chk in this.checkLayers){
			chk.SetActive(false);
		}

		this._closeThisPop();
	}

	private void _closeThisPop(){
		this.gameObject.SetActive(false);
	}

}
