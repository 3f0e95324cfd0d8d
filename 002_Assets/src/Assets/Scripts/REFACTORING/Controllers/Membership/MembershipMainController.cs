/*
 * Tab container for the membership screens. Each enable checks the first tab, refreshes the two
 * new-item icons and shows the account layer. USER_INFO_COMPLETE refreshes the icons.
 */
using UnityEngine;

using Datas;

public class MembershipMainController : MonoBehaviour {
    public GameObject AccountInfoLayer;
    public GameObject PointMarketLayer;
    public GameObject TrainingLayer;
    public GameObject GachaLayer;

    public UICheckbox Tab1Checkbox;

    public GameObject iconNewStore;
    public GameObject iconNewGacha;

    void Start () {
        MainDataManager.instance.AddEvent(MainData.USER_INFO_COMPLETE, gameObject, setIconNew);
    }

    void OnEnable() {
        Tab1Checkbox.isChecked = true;
        setIconNew();
        setAccountInfoLayer();
    }

    void setIconNew() {
        A.UserInfo userInfo = MainDataManager.GetEquipCharManager().gmp();
        A.SummonProductInfo sInfo = MainDataManager.GetEquipCharManager().gne("STORE_POINT");
        // The gacha icon turns on only if a STORE_POINT product exists and A_PT is at least its
        // COST; without the product it stays off.
        iconNewGacha.SetActive(sInfo != null ? userInfo.A_PT >= sInfo.COST : false);

        bool new_flag = false;
        // 포인트샵 New
        A.MarketInfo mInfo = MainDataManager.GetEquipCharManager().gnq(A.MarketInfo.POINT_MARKET);
        // Same rule as checkMembershipNew in LevelOpenBtnController: the arrays are read in
        // parallel, index-0 entries are skipped, and the first unsold product with FinalCost at
        // most A_PT ends the scan.
        for (int i = 0; i < mInfo.PRODUCT_IDX_ARR.Count; i++) {
            int idx = mInfo.PRODUCT_IDX_ARR[i];
            if (idx == 0) continue;
            A.MarketProductInfo data = MainDataManager.GetStageManager().gih(mInfo.MARKET_TYPE, idx);
            if (data != null) {
                if (mInfo.PRODUCT_SOLD_YN_ARR[i] != "Y") {
                    if (userInfo.A_PT >= data.FinalCost) {
                        new_flag = true;
                        break;
                    }
                }
            }
        }
        iconNewStore.SetActive(new_flag);
    }

    /// <summary>
    /// Exactly one layer stays active: the one whose reference matches the argument.
    /// </summary>
    void setLayer(GameObject layer) {
        AccountInfoLayer.SetActive(AccountInfoLayer == layer);
        PointMarketLayer.SetActive(PointMarketLayer == layer);
        TrainingLayer.SetActive(TrainingLayer == layer);
        GachaLayer.SetActive(GachaLayer == layer);
    }

    public void setAccountInfoLayer() {
        setLayer(AccountInfoLayer);
    }
    public void setPointMarketLayer() {
        setLayer(PointMarketLayer);
    }
    public void setTrainingLayer() {
        setLayer(TrainingLayer);
    }
    public void setGachaLayer() {
        setLayer(GachaLayer);
    }
}
