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
		this.descLabel.text = MultiLang.getInstance().get("장비 가방 __CNT__칸을 확장하시겠습니까?").Replace("__CNT__", MainDataManager.instance.configInfo.itemBagExtendCount.ToString());
		this.extendLabel.text = "x" + MainDataManager.instance.configInfo.itemBagExtendCount;
	}

	void OnEnable () {
		MainQuestInfo userInfo = MainDataManager.instance.getQuestMainMenuInfo();
		int costValue = userInfo.ITEM_BAG_EXTEND_COST;
		this.costLabel.text = string.Format("{0:n0}", costValue);
		this.bagCountLabel.text = MultiLang.getInstance().get("(현재 _COUNT_/최대 _COUNTMAX_)").Replace("_COUNT_", userInfo.ITEM_COUNT.ToString()).Replace("_COUNTMAX_", MainDataManager.instance.configInfo.itemBagMaxCount.ToString()); 
	}

	public void extendItemInventory(){

		MainQuestInfo userInfo = MainDataManager.instance.getQuestMainMenuInfo();
		int costValue = userInfo.ITEM_BAG_EXTEND_COST;
		
		if(!Cost.hasItem(ITEM_CODE.GEM, costValue)){			
			MainViewController.ToastAlert(MultiLang.getInstance().get(Cost.getMsg(ITEM_CODE.GEM)));
		}else {
			MainDataManager.instance.buyItemBag(_extendItemInventory);
		}
	}

	private void _extendItemInventory(BuyItemResult rest){
		MainQuestInfo userInfo = MainDataManager.instance.getQuestMainMenuInfo();
		
		userInfo.ITEM_BAG_EXTEND_COST = safeInt(rest.RESULT_CODE);
		MainViewController.ToastAlert(MultiLang.getInstance().get("장비 가방을 _EXTEND_CNT_칸 확장하였습니다.").Replace("_EXTEND_CNT_",MainDataManager.instance.configInfo.itemBagExtendCount.ToString()));
		this._closePop();
	}

	private int safeInt(string value){
		int val = 0;
		bool success = int.TryParse( value, out val);			
		return val;
	}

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
