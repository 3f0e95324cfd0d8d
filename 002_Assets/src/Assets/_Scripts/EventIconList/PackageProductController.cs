using UnityEngine;
using System;
using System.Collections.Generic;

public class PackageProductController : MonoBehaviour {

	public UITexture imageTexture;
	public UILabel PurchaseCntLabel;

	public GameObject Layer;

	List <A.MMB> list;
	int now_idx;
	// Use this for initialization
	void Start () {
	
	}

	void OnEnable(){
	}

	public void showAll(){
		list = MainDataManager.GetEquipCharManager().gmx();

		if(list.Count > 0)
			startShowPackage(0);
		else
		{
			gameObject.SetActive(false);

            GameObject submit_notice = A.RR.B("03_Center_PopUp/Popup_Package_Purchase2");
			submit_notice.SetActive(true);
			submit_notice.GetComponent<NotiController>().loadLoadingNotice();
		}
	}

	public void startShowPackage(int idx){
		now_idx = idx;
		A.MMB pp = list[idx];
		showPackageProduct2(pp);
	}

	A.MMB selected_product ;
	public void setSummaryInfo(A.MMB pp){
		selected_product = pp;

		String image_url = string.Empty;
		String language = A.MR.B();
		if(language == "ja")
		{
			image_url = pp.IMG_URL_JA_BANNER;
		}
		else if(language == "en")
		{
			image_url = pp.IMG_URL_EN_BANNER;
		}
		else if(language == "ko")
		{
			image_url = pp.IMG_URL_KO_BANNER;
		}
		else if(language == "zh-TW")
		{
			image_url = pp.IMG_URL_ZH_TW_BANNER;
		}
		else if(language == "th")
		{
			image_url = pp.IMG_URL_TH_BANNER;
		}

		FQ.C(imageTexture, image_url, true);
	}

	public void showProductInfo(){
		GameObject ss = GameObject.Find("00_Common");
		ss.GetComponent<MainViewController>().showPackageProductInfo().SendMessage("showPackageProduct", selected_product);
	}

	bool no_next;
	public void showPackageProduct(A.MMB pp){
		no_next = true;
		list = null;
		showPackageProduct2(pp);
	}
	public void showPackageProduct2(A.MMB pp){
		selected_product = pp;

		String image_url = string.Empty;
		String language = A.MR.B();
		if(language == "ja")
		{
			image_url = pp.IMG_URL_JA;
		}
		else if(language == "en")
		{
			image_url = pp.IMG_URL_EN;
		}
		else if(language == "ko")
		{
			image_url = pp.IMG_URL_KO;
		}
		else if(language == "zh-TW")
		{
			image_url = pp.IMG_URL_ZH_TW;
		}
		else if(language == "th")
		{
			image_url = pp.IMG_URL_TH;
		}
		
		PurchaseCntLabel.text = GameCore.Localizer.Translate("구매횟수")+" : " + pp.PURCHASE_CNT + " / " + pp.MAX_PURCHASE_CNT;
		PurchaseCntLabel.gameObject.SetActive(pp.MAX_PURCHASE_CNT > 0);

		if(pp.PURCHASE_CNT >= pp.MAX_PURCHASE_CNT)
		{
			nextSpecialProduct();
			return;
		}

		FQ.C(imageTexture, image_url, true);

		Layer.SetActive(true);
		this.gameObject.SetActive(true);
	}

	public void closePopup(){
		nextSpecialProduct();
	}

	public void nextSpecialProduct(){
		this.gameObject.SetActive(false);

		if(no_next)
			return;

		if(list != null && list.Count > now_idx+1)
		{
			startShowPackage(now_idx+1);
		}
		else
		{
            GameObject submit_notice = A.RR.B("03_Center_PopUp/Popup_Package_Purchase2");
            submit_notice.SetActive(true);
            submit_notice.GetComponent<NotiController>().loadLoadingNotice();
		}
	}

	public void buyProduct()
	{
		GameObject ss = GameObject.Find("00_Common");
		ss.GetComponent<MainViewController>().confirm(GameCore.Localizer.Translate("해당 상품을 구매하시겠습니까?"), _buyProduct);
	}

	public void _buyProduct()
	{
		bool is_steam = false;
		#if UNITY_STANDALONE
        is_steam = true;
		#elif UNITY_METRO
        is_steam = true;
		#endif

		if(PlatformInfo.isApplePlatform)
		{
			is_steam = true;
		}

		if(!is_steam)
		{
			MainDataManager.GetEquipCharManager().C(selected_product.CASH_PRODUCT_SEQ, cbBuyCashProduct);
		}
		else
		{
			MainDataManager.GetFirebaseManager().B(selected_product, nextSpecialProduct);
		}
	}

	void cbBuyCashProduct(A.VLB result){
		nextSpecialProduct();
		if(result.RESULT == true)
		{
			GameObject mailButton = A.RR.B("00_Common/Menu_Title/Anchor_TopRight/Panel/01_Button_Mail");
			if(mailButton != null)
			{
				mailButton.GetComponent<MessageCheckController>().checkMessageCount();
			}

			MainViewController.ToastAlert(GameCore.Localizer.Translate("구매를 완료했습니다.\n편지함을 확인해 주세요."));
		}
		else
		{
			string str = result.RESULT_CODE;

			switch(str)
			{
			case "HAS_VALID_FLAT_RATE_PRODUCT" :	MainViewController.ToastAlert(GameCore.Localizer.Translate("마지막 보상 이전에 재구매 하실 수 없습니다."));		break;
			case "PACKAGE_PRODUCT_TERM" :			MainViewController.ToastAlert(GameCore.Localizer.Translate("패키지 상품은 구매 후 7일 이후에 재구매 가능합니다."));	break;
			default :
				MainViewController.ToastAlert(result.RESULT_CODE);
				break;
			}
		}
	}
}
