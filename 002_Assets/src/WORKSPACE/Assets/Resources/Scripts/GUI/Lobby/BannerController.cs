/*
 * Drives one lobby banner that stands for either a package product (MMB) or a notice (ULB). A
 * setter stores the item, picks the banner image URL for the language code returned by MR.B(), and
 * passes that URL to FQ.B, whose callback shows and sizes the texture. Press and drag events are
 * forwarded to the parent by SendMessage. showNoticeInfo opens the product or notice popup only
 * when the pointer moved little since the press.
 */
using UnityEngine;
using A;
using Util;

public class BannerController : MonoBehaviour {
	public UITexture imageTexture;

	public ULB noti;
	public MMB selected_product;
	/// <summary>
	/// Position of this banner in the list. setSummaryInfoDelay passes it as the delay, so banner 0
	/// gets 0 and banner 3 gets 3.
	/// </summary>
	int d_idx;

	Vector3 lastMousePosition;
	// Use this for initialization
	void Start () {
		
	}
	void OnEnable(){		
	}
	void refresh(BannerInfo bi){
		if(bi.PP != null){
			setSummaryInfo(bi.PP);
		}
		if(bi.NOTI != null){
			setNoticeInfo(bi.NOTI);
		}
	}
	public BannerInfo getBannerInfo(){
		BannerInfo bi = new BannerInfo();
		bi.NOTI = this.noti;
		bi.PP = this.selected_product;
		return bi; 
	}
	public void setIdx(int idx){
		this.d_idx = idx;
	}
	public void setSummaryInfoDelay(MMB pp){
		GameExtensions.InvokeDelayed(this, ()=>setSummaryInfo(pp), this.d_idx);
	}
	public void setSummaryInfo(MMB pp){
		this.selected_product = pp;
		string url = string.Empty;
		
		string curr_lang = MR.B();
		// Only these five codes pick a URL; any other code leaves url at string.Empty.
		switch (curr_lang) {
		case "ja": url = pp.IMG_URL_JA_BANNER;
			break;
		case "en": url = pp.IMG_URL_EN_BANNER;
			break;
		case "ko": url = pp.IMG_URL_KO_BANNER;
			break;
		case "zh-TW": url = pp.IMG_URL_ZH_TW_BANNER;
			break;
		case "th": url = pp.IMG_URL_TH_BANNER;
			break;
		}		

		FQ.B(imageTexture, url, true, ()=>{
			imageTexture.gameObject.SetActive(true);
			// Runs as the FQ.B callback, which shows the texture and scales it to 400 by 80.
			imageTexture.gameObject.transform.localScale = new Vector3(400, 80, 1f);
		});
	}
	public void setNoticeInfo(ULB noti){
		this.noti = noti;
		string url = string.Empty;
		
		string curr_lang = MR.B();
		switch (curr_lang) {
		case "ja": url = noti.IMG_URL_JA_BANNER;
			break;
		case "en": url = noti.IMG_URL_EN_BANNER;
			break;
		case "ko": url = noti.IMG_URL_KO_BANNER;
			break;
		case "zh-TW": url = noti.IMG_URL_ZH_TW_BANNER;
			break;
		case "th": url = noti.IMG_URL_TH_BANNER;
			break;
		}		
		

		FQ.B(imageTexture, url, true, ()=>{
			imageTexture.gameObject.SetActive(true);
			imageTexture.gameObject.transform.localScale = new Vector3(400, 80, 1f);
		});
	}
	
	
	void OnPress(bool isDown){
		if(isDown){						
			// Recorded so that showNoticeInfo can tell a tap from a swipe.
			lastMousePosition = Input.mousePosition;
			gameObject.transform.parent.SendMessage("dragStart");
		}else{
			gameObject.transform.parent.SendMessage("dragEnd");			
		}
	}
	void OnDrag(Vector2 delta){
		gameObject.transform.parent.SendMessage("dragMove");
	}
	public void showNoticeInfo(){
		Vector3 diffVector = Input.mousePosition - lastMousePosition;
		// A press counts as a tap only if horizontal travel since the press is under 50 either
		// way. Moving 30 to the left opens the info; moving 80 does not.
		if(diffVector.x > -50f && diffVector.x < 50){
			// A product takes priority over a notice when both are set.
			if(this.selected_product != null){
				GameObject cont = GameObject.Find("00_Common").GetComponent<MainViewController>().showPackageProductInfo();
				cont.SendMessage("showPackageProduct", this.selected_product);		
			}else if(this.noti != null){
				GameObject cont = RR.B("03_Center_PopUp/Popup_NoticeInfo");
				cont.SetActive(true);
				cont.GetComponent<NotiInfoPopupController>().setNoticeInfo(noti);
				
			}
		}
	}
	
	
}
