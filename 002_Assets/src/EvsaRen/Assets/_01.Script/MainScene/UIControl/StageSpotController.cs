using UnityEngine;
using GameCore;

public class StageSpotController : MonoBehaviour 
{
    public UITexture imageTexture;
    
    private A.StoreProductInfo product = null;
    private int product_seq;

    private int store_seq = 22;

	void Start () 
    {
	}

    public void closePopup()
    {
        gameObject.SetActive(false);
    }

    public void buySpot()
    {
        GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(Localizer.Translate("해당 상품을 구매하시겠습니까?"), _buySpot);
    }

    public void _buySpot()
    {
        MainDataManager.instance.showPopup("Payment");
    }

    private void _buySpotEnd(A.VLB ret)
    {
        if (ret.RESULT)
        {
            // 보석 가져오기
            MainDataManager.instance.insertUpdateRecvList(E_UPDATE_RECV_LIST.TOPMenu);

            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(Localizer.Translate("구매하신 상품들이 편지함으로 발송되었습니다."), closePopup);
        }
        else
        {
            GameObject.Find("00_Common").GetComponent<MainViewController>().alert(Localizer.Translate("구매 중 오류가 발생했습니다."), closePopup);
        }
    }

    public void showSpot()
    {
        product_seq = MainDataManager.instance.getRecvFBS().GetSurpriseProductSeq("STAGE");
        string sKey = "PURCHASE_SRP_STAGE_" + product_seq + "_";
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
        MainDataManager.instance.getIxmetroCSV(sKey, _showProduct);
    }

    private void _showProduct(A.VLB result)
    {
        string sImageUrl = result.STRING_VALUE;

        if (!string.IsNullOrEmpty(sImageUrl))
        {
            product = MainDataManager.instance.getProductBySeq(store_seq, product_seq);
            FQ.B(imageTexture, sImageUrl, true);
            gameObject.SetActive(true);
        }
    }
}
