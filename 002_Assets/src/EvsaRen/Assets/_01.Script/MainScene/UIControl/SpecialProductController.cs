using UnityEngine;
using System.Collections.Generic;
using System;
using GameCore;

public class SpecialProductController : MonoBehaviour
{
    public UITexture imageTexture;

    private A.StoreProductInfo product = null;
    private List<string> specialProductSeqList = new List<string>();

	// Use this for initialization
	void Start () 
    {
	}
	
    public void buyProduct()
    {
        GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(Localizer.Translate("해당 상품을 구매하시겠습니까?"), _buyProduct);
    }

    public void _buyProduct()
    {
        MainDataManager.instance.showPopup("Payment");
    }

    private void _buyProductEnd(A.VLB ret)
    {
        if (ret.RESULT)
        {
            // 보석 가져오기
            MainDataManager.instance.insertUpdateRecvList(E_UPDATE_RECV_LIST.TOPMenu);
            string RESULT_MSG = string.IsNullOrEmpty(ret.RESULT_MSG) ? string.Empty : "\n" + ret.RESULT_MSG;

            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(Localizer.Translate("아이템 구매를 완료하였습니다.") + RESULT_MSG, closePopup);
        }
        else
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(Localizer.Translate("구매 중 오류가 발생했습니다."), closePopup);
        }
    }

    public void showSpecialProduct(bool is_pre)
    {
        if ( GameObject.Find("RESULT_GACHA") != null || MainDataManager.instance.isPlayStageMove )
            return;

        string strSeqList;
        if (is_pre)
        {
            strSeqList = MainDataManager.instance.getRecvFBS().BUY_SPECIAL_CASH_PRD_PRE;
        }
        else
        {
            strSeqList = MainDataManager.instance.getRecvFBS().BUY_SPECIAL_CASH_PRD_POST;
        }

        if (!string.IsNullOrEmpty(strSeqList))
        {
            string[] seqArray = strSeqList.Split(',');
            specialProductSeqList = new List<string>(seqArray);
            _showSpecialProduct();
        }

        if (!is_pre)
            MainDataManager.instance.isTriggerSpecialProduct = true;
    }

    private void _showSpecialProduct()
    {
        if (specialProductSeqList.Count == 0)
            return;

        string sSeq = specialProductSeqList[0];
        specialProductSeqList.RemoveAt(0);

        string sKey = "SPECIAL_PRODUCT_" + sSeq + "_";
        #if UNITY_ANDROID
        sKey += "AOS";
        #elif UNITY_IPHONE
        sKey += "IOS";
        #elif UNITY_WP8
        sKey += "WP8";
        #elif UNITY_STANDALONE_WIN
        sKey += "WIN";
        #else 
        sKey += "WIN";
        #endif
        sKey += "_IMG";
        string sImageUrl = MainDataManager.instance.getIxmetroCSV(sKey);
        
        product = MainDataManager.instance.getProductBySeqAll(Convert.ToInt32(sSeq));
       
        if (!string.IsNullOrEmpty(sImageUrl) && product != null)
        {
            FQ.C(imageTexture, sImageUrl, true);
            gameObject.SetActive(true);
        }
    }

    public void closePopup()
    {
        nextSpecialProduct();
    }

    public void nextSpecialProduct()
    {
        gameObject.SetActive(false);
        _showSpecialProduct();
    }
}
