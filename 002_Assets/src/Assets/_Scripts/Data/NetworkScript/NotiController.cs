/*
 * Queues server notices for the lobby, shows popup notices one at a time, and keeps in PlayerPrefs
 * which ones to hold back. A lobby load sets is_first_check and passes _loading along with "LOBBY"
 * to MainDataManager.GetEquipCharManager().B. _loading splits the received list into dpPopupList
 * and dpWebList, then startDisplayPopup takes the head of the popup queue, asks getCachedNotice
 * whether it is due, and either shows it or moves on to the next. The popup buttons
 * (BTN_startDisplayPopup, goStore, goNotice) hide the layer and advance the queue. When the queue
 * is empty, is_first_check is cleared and the quest popup or quest badge is triggered. All
 * hold-back state lives in the NOTICE_CACHE JSON dictionary, which checkNoticeCache resets once a
 * day.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using LitJson2;
using A;
using GameCore;

public class NotiController : MonoBehaviour {

	public GameObject noticePopupLayer;
	public UITexture noticeTexture;
	public UICheckbox noTodayCheck1;
	public GameObject GoBtnLayer;

	/// <summary>
	/// Pending popup notices in server order. startDisplayPopup removes each one from the front, so
	/// a notice is shown at most once per load.
	/// </summary>
	private List<ULB> dpPopupList = new List<ULB>();
	/// <summary>
	/// Pending WEBVIEW notices, consumed only by startDisplayWeb.
	/// </summary>
	private List<ULB> dpWebList = new List<ULB>();

	/// <summary>
	/// Opened by clickImage when not empty.
	/// </summary>
	string link_url = string.Empty;
	/// <summary>
	/// Its emptiness decides whether GoBtnLayer is shown.
	/// </summary>
	string notice_id = string.Empty;

	bool loading = false;
	/// <summary>
	/// True from _loadLobbyNotice until the popup queue runs dry. Notices with DP_TERM -1 count as
	/// due only while it is true.
	/// </summary>
	bool is_first_check = false;

	bool no_today = false;
	/// <summary>
	/// The notice currently on screen. BTN_startDisplayPopup records the no-today mark against it.
	/// </summary>
	ULB lastNotice;

	// Use this for initialization
	void Start () {
		checkNoticeCache();
	}

	/// <summary>
	/// Shows the given notice at once, bypassing the queue and the cache. notice_id and GoBtnLayer
	/// keep whatever the last queued notice set.
	/// </summary>
	public void setNoticeInfo(ULB notice){
		link_url = string.Empty;

		// For any value other than the five listed, link_url stays empty and clickImage does
		// nothing.
		switch(MR.B())
		{
		case "ja":
			link_url = notice.LINK_JA;
			break;
		case "en":
			link_url = notice.LINK_EN;
			break;
		case "ko":
			link_url = notice.LINK_KO;
			break;
		case "zh-TW":
			link_url = notice.LINK_ZH_TW;
			break;
		case "th":
			link_url = notice.LINK_TH;
			break;
		}


		// Kept hidden until the delegate passed to FQ.B below reactivates it.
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

		noticePopupLayer.SetActive(true);
	}

	/// <summary>
	/// Wipes NOTICE_CACHE when the stored yyyyMMdd string differs from today's. This drops every N_
	/// interval stamp and NT_ no-today mark from an earlier day, so those notices are treated as
	/// first seen again.
	/// </summary>
	private void checkNoticeCache(){
		string cachedDate = PlayerPrefsUtil.GetString ("NOTICE_CACHE_DATE", string.Empty, false);

		DateTime cur = DateTime.Now;

		string todayStr = string.Format("{0:yyyyMMdd}",  cur );

		if(!todayStr.Equals(cachedDate)){
			//날짜가 바뀌었다면
			PlayerPrefsUtil.SetString("NOTICE_CACHE", string.Empty, false);
			PlayerPrefsUtil.SetString("NOTICE_CACHE_DATE", todayStr, false);

		}
	}

	/// <summary>
	/// Writes today's yyyyMMdd under NT_&lt;NOTICE_SEQ&gt; into the existing JSON, so the entries
	/// of other notices survive.
	/// </summary>
	private void setNoToday(ULB notice){

		string strCachedNotice = PlayerPrefsUtil.GetString ("NOTICE_CACHE", string.Empty, false);
        Dictionary<string, string> dict = null;
		if (string.IsNullOrEmpty (strCachedNotice)) {
			dict = new Dictionary<string, string> ();
		} else {
			dict =  JsonMapper.ToObject<Dictionary<string,string>> (strCachedNotice);
		}
		DateTime cur = DateTime.Now;
		dict ["NT_" + notice.NOTICE_SEQ] = string.Format ("{0:yyyyMMdd}", cur);
	
		PlayerPrefsUtil.SetString ("NOTICE_CACHE", JsonMapper.ToJson (dict), false);
	}

	/// <summary>
	/// A notice is due only if its interval check passes and it has no no-today mark.
	/// _getCachedNotice runs first and may write a fresh N_ stamp, so the interval restarts even
	/// when a no-today mark then hides the notice.
	/// </summary>
	private bool getCachedNotice(ULB notice){

		bool cache_check = _getCachedNotice(notice);

		if (!cache_check) {
			return false;
		}

		return _getNoToday(notice);
	}

	/// <summary>
	/// Returns true when there is no NT_ entry or the entry holds a day other than today. A mark
	/// made today returns false.
	/// </summary>
	private bool _getNoToday(ULB notice){
		string strCachedNotice = PlayerPrefsUtil.GetString ("NOTICE_CACHE", string.Empty, false);
		Dictionary<string, string> dict = null;
		if (string.IsNullOrEmpty (strCachedNotice)) {
			dict = new Dictionary<string, string> ();
		} else {
			dict =  JsonMapper.ToObject<Dictionary<string,string>> (strCachedNotice);
		}
		if (dict.ContainsKey ("NT_" + notice.NOTICE_SEQ)) {
			string cachedDate = dict["NT_" + notice.NOTICE_SEQ];

			DateTime cur = DateTime.Now;
			
			string todayStr = string.Format("{0:yyyyMMdd}",  cur );
			
			return (cachedDate != todayStr ) ;
		} else {
			return true;
		}
	}
	/// <summary>
	/// Decides from the N_&lt;NOTICE_SEQ&gt; stamp (yyyyMMddHHmm) and DP_TERM, which is counted in
	/// minutes. A notice with no stamp is shown and stamped with the current time.
	/// </summary>
	private bool _getCachedNotice(ULB notice){
		string strCachedNotice = PlayerPrefsUtil.GetString ("NOTICE_CACHE", string.Empty, false);
		Dictionary<string, string> dict = null;
		if (string.IsNullOrEmpty (strCachedNotice)) {
			dict = new Dictionary<string, string> ();
		} else {
			dict =  JsonMapper.ToObject<Dictionary<string,string>> (strCachedNotice);
		}
		if (dict.ContainsKey ("N_" + notice.NOTICE_SEQ)) {
			string timeValue = dict["N_" + notice.NOTICE_SEQ];
			if (notice.DP_TERM == 0) {
				//0 일땐 영구히 띄우지 않는다.
				return false;
			} else if( notice.DP_TERM == -1) {
				//-1일떈 단에 진입할 때마다 띄운다.
				return is_first_check;					
			} else {

				DateTime cur = DateTime.Now;
				DateTime cached = DateTime.ParseExact(timeValue,"yyyyMMddHHmm",null );

				TimeSpan ts = cur - cached;

				// Example: with DP_TERM 60 and the notice last shown 45 minutes ago, 45 < 60 gives
				// false. At 61 minutes it returns true and the stamp moves to now, which starts
				// the next 60-minute window.
				if(ts.TotalMinutes >= notice.DP_TERM){
					dict["N_" + notice.NOTICE_SEQ] = string.Format("{0:yyyyMMddHHmm}",  cur );
					PlayerPrefsUtil.SetString("NOTICE_CACHE", JsonMapper.ToJson(dict), false);

					return true;
				}

				return false;
			}

		} else {
			DateTime cur = DateTime.Now;
			dict["N_" + notice.NOTICE_SEQ] = string.Format("{0:yyyyMMddHHmm}", cur);
			PlayerPrefsUtil.SetString("NOTICE_CACHE", JsonMapper.ToJson(dict), false);

			return true;

		}
	}

	/// <summary>
	/// Runs the load at once, without the gacha check and the delay that loadLobbyNotice applies.
	/// </summary>
	public void loadLoadingNotice(){
		_loadLobbyNotice ();
	}

	public void loadLobbyNotice(){

		// Nothing is scheduled while a RESULT_GACHA object exists. Otherwise the load is deferred
		// through InvokeDelayed with 0.8f.
		if (GameObject.Find ("RESULT_GACHA") == null) {
			Util.GameExtensions.InvokeDelayed( this, delegate() {
				_loadLobbyNotice();
			}, 0.8f);
		}

	}

	public void _loadLobbyNotice(){

		if (MainDataManager.instance.IsShowEvent) {
			MainDataManager.instance.IsShowEvent = false;
		}

		// Set before the request, so DP_TERM -1 notices in the coming queue are treated as due.
		is_first_check = true;

		MainDataManager.GetEquipCharManager().B ("LOBBY",_loading);
	}
	/// <summary>
	/// Rebuilds both queues in list order. TYPE values other than POPUP, STORE_POPUP and WEBVIEW
	/// are dropped. Only the popup queue is started here.
	/// </summary>
	public void _loading(List<ULB> list){
		dpPopupList = new List<ULB>();
		dpWebList = new List<ULB>();
		
		foreach (var notice in list) {
			if(notice.TYPE == "POPUP"|| notice.TYPE == "STORE_POPUP"){
				dpPopupList.Add(notice);
			} else if(notice.TYPE == "WEBVIEW"){
				dpWebList.Add(notice);
			}
		}
		
		startDisplayPopup ();
	}

	/// <summary>
	/// Advances the queue without reading the no-today checkbox.
	/// </summary>
	public void goStore(){
		_startDisplayPopup();
	}

	/// <summary>
	/// Reads the no-today checkbox for the notice being closed, then unchecks it so the next notice
	/// opens unchecked.
	/// </summary>
	public void BTN_startDisplayPopup () {
		no_today = noTodayCheck1.isChecked;
		if (no_today) {
			setNoToday (lastNotice);
		}

		noTodayCheck1.isChecked = false;

		_startDisplayPopup();

	}

	public void goNotice(){
		BTN_startDisplayPopup();
		
		MainDataManager.GetFirebaseManager().N(notice_id);
	}
	
	void _startDisplayPopup () {
		
		noticePopupLayer.SetActive(false);
		startDisplayPopup();

	}

	public void clickImage(){
		if (!string.IsNullOrEmpty (link_url)) {
			Application.OpenURL(link_url);
		}
	}

	void startDisplayPopup () {

		// Returning here leaves the rest of the queue untouched for a later call.
		if(GameObject.Find("RESULT_GACHA")!=null)return; // 가챠 연출이 떠있으면 표시 하지 않음.
		
		link_url = null;
		if(dpPopupList.Count > 0){
			ULB popupInfo = dpPopupList[0];
			dpPopupList.RemoveAt(0);
			
			// Notices that are not due are skipped by recursion, one stack frame per skipped
			// notice.
			bool needDisplay = getCachedNotice(popupInfo);
			if (needDisplay == false) {
				startDisplayPopup ();
				return;
			}
			lastNotice = popupInfo;
			link_url = string.Empty;
			notice_id = string.Empty;
			switch(MR.B())
			{
			case "ja":
				link_url = popupInfo.LINK_JA;
				notice_id = popupInfo.LINK_JA_NOTICE_ID;
				break;
			case "en":
				link_url = popupInfo.LINK_EN;
				notice_id = popupInfo.LINK_EN_NOTICE_ID;
				break;
			case "ko":
				link_url = popupInfo.LINK_KO;
				notice_id = popupInfo.LINK_KO_NOTICE_ID;
				break;
			case "zh-TW":
				link_url = popupInfo.LINK_ZH_TW;
				notice_id = popupInfo.LINK_ZH_TW_NOTICE_ID;
				break;
			case "th":
				link_url = popupInfo.LINK_TH;
				notice_id = popupInfo.LINK_TH_NOTICE_ID;
				break;
			}

			noticeTexture.gameObject.SetActive(false);
			
			string texture_url = string.Empty;
			switch(MR.B())
			{
			case "ja":
				texture_url = popupInfo.IMG_URL_JA;
				break;
			case "en":
				texture_url = popupInfo.IMG_URL_EN;
				break;
			case "ko":
				texture_url = popupInfo.IMG_URL_KO;
				break;
			case "zh-TW":
				texture_url = popupInfo.IMG_URL_ZH_TW;
				break;
			case "th":
				texture_url = popupInfo.IMG_URL_TH;
				break;
			}
			
			
			FQ.B(noticeTexture, texture_url, true, delegate() {
				noticeTexture.gameObject.SetActive(true);
			});
			
			noticePopupLayer.SetActive(true);
			// The Go button appears only when the matched language has a notice id.
			GoBtnLayer.SetActive(!string.IsNullOrEmpty(notice_id));
			
		}else {
			noticePopupLayer.SetActive(false);
			// Clearing the flag once the queue is empty ends the window in which DP_TERM -1
			// notices are due.
			is_first_check = false;

			if (loading) {
				//로딩 팝업이 떠있었다면.. 로딩 팝업 다시 띄워서 지우기.
				loading = false;

				if( GameObject.Find("GameEnterLayer")!=null)
					GameObject.Find("GameEnterLayer").transform.FindChild("Layer").gameObject.SetActive(true);
			} else {
				
				//첫 진입일때 퀘스트 팝업 띄우기
				showFirstQuest();
			}
		}
	}

	/// <summary>
	/// ShowFirstQuest is cleared before the messages are sent, so the quest popup fires only once
	/// until the flag is set again. Otherwise 04_Button_Quest is sent setQuestNew.
	/// </summary>
	private void showFirstQuest(){
		if ( MainDataManager.instance.ShowFirstQuest) {
			MainDataManager.instance.ShowFirstQuest = false;
			RR.B ("00_Common").SendMessage ("showQuestPopup");
			RR.B ("99_PopUp/03_Center_PopUp").SendMessage ("DelayCheckAchievement");
		} else {

			GameObject.Find ("04_Button_Quest").SendMessage ("setQuestNew");
		}
	}
	
	/// <summary>
	/// Takes WEBVIEW notices from the front and skips the ones that are not due by recursion. Once
	/// dpWebList is empty, it hands over to the popup queue.
	/// </summary>
	public void startDisplayWeb(){
		if(GameObject.Find("RESULT_GACHA")!=null)return; // 가챠 연출이 떠있으면 표시 하지 않음.
		
		if(dpWebList.Count > 0){
			ULB webviewInfo = dpWebList[0];
			dpWebList.RemoveAt(0);
			bool needDisplay = getCachedNotice(webviewInfo);
			if (needDisplay == false) {
				startDisplayWeb ();
				return;
			}
			
		} else {
			startDisplayPopup();
		}		
	}	
}
