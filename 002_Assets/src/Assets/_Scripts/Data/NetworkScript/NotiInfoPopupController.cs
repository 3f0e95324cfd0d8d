/*
 * Shows one notice in its own popup, with no queue or cache. The link, notice id and image are
 * chosen by matching MR.B() against five language codes. setNoticeInfo must run before clickImage
 * or goNotice, which read the link_url and notice_id it leaves behind. goNotice hides the popup
 * before passing notice_id on.
 */
using UnityEngine;
using A;
using LitJson2;
public class NotiInfoPopupController : MonoBehaviour {
	public UITexture noticeTexture;
	public GameObject GoBtnLayer;

	string link_url = string.Empty;
	string notice_id = string.Empty;

	void Start () {
	}

	public void setNoticeInfo(A.ULB notice){
		link_url = string.Empty;

		// link_url is reset above but notice_id is not. For an unmatched value, notice_id keeps
		// the previous notice's id and the Go button follows it.
		switch(MR.B())
		{
		case "ja":
			link_url = notice.LINK_JA;
			notice_id = notice.LINK_JA_NOTICE_ID;
			break;
		case "en":
			link_url = notice.LINK_EN;
			notice_id = notice.LINK_EN_NOTICE_ID;
			break;
		case "ko":
			link_url = notice.LINK_KO;
			notice_id = notice.LINK_KO_NOTICE_ID;
			break;
		case "zh-TW":
			link_url = notice.LINK_ZH_TW;
			notice_id = notice.LINK_ZH_TW_NOTICE_ID;
			break;
		case "th":
			link_url = notice.LINK_TH;
			notice_id = notice.LINK_TH_NOTICE_ID;
			break;
		}


		noticeTexture.gameObject.SetActive(false);

		string texture_url = string.Empty;
		switch(MR.B())
		{
		case "ja":
			texture_url = notice.IMG_URL_JA;
			break;
		case "en":
			texture_url = notice.IMG_URL_EN;
			break;
		case "ko":
			texture_url = notice.IMG_URL_KO;
			break;
		case "zh-TW":
			texture_url = notice.IMG_URL_ZH_TW;
			break;
		case "th":
			texture_url = notice.IMG_URL_TH;
			break;
		}

		FQ.B(noticeTexture, texture_url, true, delegate() {
			noticeTexture.gameObject.SetActive(true);
		});
		GoBtnLayer.SetActive(!string.IsNullOrEmpty(notice_id));
	}

	public void clickImage(){
		if (!string.IsNullOrEmpty (link_url)) {
			Application.OpenURL(link_url);
		}
	}

	public void close(){
		this.gameObject.SetActive (false);
	}

	public void goNotice(){
		close(); 
		MainDataManager.GetFirebaseManager().N(notice_id);
	}
}
