/*
 * Central popup and alert hub for the main scene, shared by other screens through static helpers
 * and through direct calls on a found instance. Every live controller registers in a static list,
 * newest first; Alert, AlertError and SetLoading use only the first entry, while the
 * forced-loading helpers reach all of them. Message-style alerts reuse one messagePopup and
 * configure its MessageController before setting the text and callbacks. The loading popup pairs a
 * spinner coroutine with a force flag, so a forced overlay ignores ordinary end calls. Toasts, the
 * reward popup and summon results are created from Resources prefabs and cached in static fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using A;
using GameCore;

public partial class MainViewController : MonoBehaviour {
	
	/// <summary>
	/// Static, so it stays true across every instance once any controller has run Start; OnEnable
	/// uses it to tell the very first enable from later ones.
	/// </summary>
	private static bool started = false;
	/// <summary>
	/// Set by a forced loadingStart; while true, only loadingEnd(true) can hide the loading popup.
	/// </summary>
	private bool isForceLoading = false;

	public GameObject messagePopup;
	public GameObject loadingPopup;
	public GameObject drawingPopup;
	public GameObject vipInfoPopup;
	public GameObject defenceLogPopup;
	public GameObject heroInventoryExtendPopup;
	public GameObject itemInventoryExtendPopup;
	public GameObject checkHeroInventoryPopup;
	public GameObject checkItemInventoryPopup;
	public GameObject noHeroInventoryPopup;
	public GameObject noItemInventoryPopup;
	public GameObject reviewRequirePopup;
	public GameObject paymentGemPopup;
	public GameObject firstPurchasePopup;
	public GameObject specialProductPopup;
	public GameObject questPopup;
	public GameObject achievementRewardPopup;
	public GameObject recipePopup;
	public GameObject equipUpgradePopup;
	public GameObject equipLevelUpPopup;
	public GameObject enterArenaPopup;
	public GameObject continue7AttendPopup;
	public GameObject eventListPopup;
	public GameObject packageProductPopup;
	public GameObject eventInfoPopup;
	public GameObject changeNamePopup;
	public GameObject helpTipPopup;
	public GameObject handbookPopup;
	public GameObject DefeatTipPopup;

	/// <summary>
	/// Lazily created summon result objects, one per kind, reused on later summons.
	/// </summary>
	private static GameObject SummonHeroObject = null;
	private static GameObject SummonEquipObject = null;
	/// <summary>
	/// Holds the current static toast so a new toast destroys the previous one and only one is
	/// shown.
	/// </summary>
	private static GameObject toast_messageObj = null;
	private static GameObject rewardInfoPopup = null;

    void Awake()
    {
        // Inserting at index 0 keeps the most recently awoken controller first, which is the one
        // the single-target static helpers use.
        instances.Insert(0, this);
    }

	void Start() {
		started = true;
	}

	void OnDestroy()
	{
		bool removed = instances.Remove(this);
	}

	public delegate void cancelCallBack ();
	public delegate void confirmCallBack ();
	public delegate void voidCallBack ();
	
	/// <summary>
	/// Live controllers, added in Awake and removed in OnDestroy.
	/// </summary>
	private static readonly List<MainViewController> instances = new List<MainViewController>();

	public static void Alert(string msg) {
		// The break means only the newest controller shows the alert; with no controller
		// registered nothing is shown.
		foreach (MainViewController instance in instances) {
			instance.alert(msg);
			break;
		}
	}

    public void OnEnable() {
        // On the first enable any leftover "RESULT_CHK" value is cleared; on later enables a
        // stored "DEFEAT" is cleared and the defeat tip is shown once.
        if (!started) {
            PlayerPrefsUtil.SetString("RESULT_CHK", string.Empty, false, false);
        } else if (PlayerPrefsUtil.GetString("RESULT_CHK", null, false, false) == "DEFEAT") {
            PlayerPrefsUtil.SetString("RESULT_CHK", string.Empty, false, false);
            if (DefeatTipPopup != null) DefeatTipPopup.SetActive(true);
        }
    }
	
	public static void ToastAlert(string msg)
	{	
		if (toast_messageObj != null) {
			UnityEngine.Object.Destroy (toast_messageObj);
			toast_messageObj = null;
		}
		
		// Parented under the object named "Camera"; the overload below takes its parent from the
		// caller and uses a z of -200000 instead of -2000000.
		toast_messageObj = (GameObject)GameObject.Instantiate (Resources.Load ("Screen/Message_Toast", typeof(GameObject)));
		toast_messageObj.transform.parent = GameObject.Find ("Camera").transform;

		toast_messageObj.transform.localPosition = new Vector3 (0f, 0f, -2000000f);
		toast_messageObj.transform.localScale = new Vector3 (1f, 1f, 1f);
		RR.B (toast_messageObj, "PopUp/Label").GetComponent<UILabel>().text = msg;
	}
	
	public static void ToastAlert(string msg, GameObject parent)
	{	
		if (toast_messageObj != null) {
			UnityEngine.Object.Destroy (toast_messageObj);
			toast_messageObj = null;
		}
		
		toast_messageObj = (GameObject)GameObject.Instantiate (Resources.Load ("Screen/Message_Toast", typeof(GameObject)));
		toast_messageObj.transform.parent = parent.transform;
		toast_messageObj.transform.localPosition = new Vector3 (0f, 0f, -200000f);
		toast_messageObj.transform.localScale = new Vector3 (1f, 1f, 1f);
		RR.B (toast_messageObj, "PopUp/Label").GetComponent<UILabel>().text = msg;
	}
	
	public static void RewardInfo (RewardInfo reward)
	{
		// Created once under "03_Center_PopUp" and reused; each call reactivates it and passes the
		// reward through SendMessage to "setRewardInfo".
		if(rewardInfoPopup == null) {
			rewardInfoPopup = (GameObject)GameObject.Instantiate(Resources.Load("Popup/Popup_RewardInfo", typeof(GameObject)));
			rewardInfoPopup.transform.parent = GameObject.Find("03_Center_PopUp").transform;
			rewardInfoPopup.transform.localPosition = new Vector3(0, 0, -100000);
			rewardInfoPopup.transform.localScale = new Vector3(1, 1, 1);
		}
		rewardInfoPopup.SetActive(true);
		rewardInfoPopup.SendMessage("setRewardInfo", reward);
	}

	//대기 시간이 있는 경고 팝업
	public static void AlertError(string msg, MainViewController.confirmCallBack cb, float delay = 0f) {
		// Only the first controller shows the delayed alert; if none is registered the callback
		// runs at once, so callers always get their continuation.
		foreach (MainViewController instance in instances) {
			instance.alert(msg, cb, delay);
			return;
		}

		cb.Invoke ();
	}

	public static Action SetLoading(){
		// Shows a non-forced loading popup on the newest controller and returns a closure that
		// ends it on that same controller; with no controller it returns a closure that does
		// nothing.
		foreach (MainViewController instance in instances) {
			instance.loadingStart(false);
			return delegate() {
				instance.loadingEnd(false);
			};
		}

		return delegate() {};
	}

	/// <summary>
	/// Forced start and end reach every registered controller, unlike SetLoading.
	/// </summary>
	public static void forceLoadingStart(){
		foreach (MainViewController instance in instances) {
			instance.loadingStart (true);
		}
	}

	public static void forceLoadingEnd(){
		foreach (MainViewController instance in instances) {
			instance.loadingEnd(true);
		}
	}

	public void alert(string msg) {
		alert(msg, true);
	}

	public void showQuestPopup() {
		if(questPopup != null) {
			questPopup.SetActive(true);
		}
	}

	public void showHelpTipPopup(string key) {
		if(helpTipPopup != null) {
			helpTipPopup.SetActive(true);
			HelpTipPopupController htpc = helpTipPopup.GetComponent<HelpTipPopupController>();
			if(htpc != null) htpc.setHelpTipKey(key);
		}
	}

	/// <summary>
	/// With setButton false the popup keeps whatever button layout its MessageController already
	/// had and only the text changes.
	/// </summary>
	public void alert(string msg, bool setButton) {
		messagePopup.SetActive(true);
		MessageController mc = messagePopup.GetComponent<MessageController>();
		if(setButton) {
			mc.SetAlert();
		}
		mc.setMessage(msg);
	}

	/// <summary>
	/// Same as the plain alert, plus a confirm callback and a delay handed to the
	/// MessageController.
	/// </summary>
	public void alert(string msg, confirmCallBack ccb, float delay = 0) {
		messagePopup.SetActive(true);
		MessageController mc = messagePopup.GetComponent<MessageController>();
		mc.SetAlert();
		mc.setMessage(msg);
		mc.addConfirmCallback(ccb);
		mc.setDelay(delay);
	}

	/// <summary>
	/// Unlike the static ToastAlert, this toast is not tracked, so several can be on screen at
	/// once; it is parented to this controller's parent.
	/// </summary>
	public void toastAlert(string msg) {
		GameObject prefab = (GameObject)GameObject.Instantiate(Resources.Load("Screen/Message_Toast", typeof(GameObject)));
		prefab.transform.parent = this.gameObject.transform.parent;
		prefab.transform.localPosition = new Vector3(0,0,-100000);
		prefab.transform.localScale = new Vector3(1, 1, 1);
		RR.B(prefab, "PopUp/Label").GetComponent<UILabel>().text = msg;
	}

	public void alert_compound(string msg) {
		messagePopup.SetActive(true);
		MessageController mc = messagePopup.GetComponent<MessageController>();
		mc.SetCompound();
		mc.setMessage(msg);
	}
	
	public void alert_gold(string msg) {
		messagePopup.SetActive(true);
		MessageController mc = messagePopup.GetComponent<MessageController>();
		mc.SetGold();
		mc.setMessage(msg);
	}
	
	public void alert_gold(string msg, confirmCallBack ccb) {
		messagePopup.SetActive(true);
		MessageController mc = messagePopup.GetComponent<MessageController>();
		mc.SetGold();
		mc.setMessage(msg);
		mc.addConfirmCallback(ccb);
	}
	
	public void alert_buddy(string msg, confirmCallBack ccb) {
		messagePopup.SetActive(true);
		MessageController mc = messagePopup.GetComponent<MessageController>();
		mc.SetBuddy();
		mc.setMessage(msg);
		mc.addConfirmCallback(ccb);
	}
	
	public void alert_gem(string msg) {
		messagePopup.SetActive(true);
		MessageController mc = messagePopup.GetComponent<MessageController>();
		mc.SetGem();
		mc.setMessage(msg);
	}
	
	public void alert_gem(string msg, confirmCallBack ccb) {
		messagePopup.SetActive(true);
		MessageController mc = messagePopup.GetComponent<MessageController>();
		mc.SetGem();
		mc.setMessage(msg);
		mc.addConfirmCallback(ccb);
	}
	
	public void alert_ticket(string msg) {
		messagePopup.SetActive(true);
		MessageController mc = messagePopup.GetComponent<MessageController>();
		mc.SetTicket();
		mc.setMessage(msg);
	}
	
	public void alert_l_ticket(string msg) {
		messagePopup.SetActive(true);
		MessageController mc = messagePopup.GetComponent<MessageController>();
		mc.SetLeagueTicket();
		mc.setMessage(msg);
	}

	public void hideAlert() {
		messagePopup.SetActive(false);
	}
	
	public void confirm(string msg, confirmCallBack ccb) {
		// A null cancel callback is passed, so the two-argument confirm has no cancel action of
		// its own.
		confirm(msg, ccb, null);
	}
	
	public void confirm(string msg, confirmCallBack ccb, cancelCallBack clcb) {
		messagePopup.SetActive(true);
		MessageController mc = messagePopup.GetComponent<MessageController>();
		mc.SetConfirm();
		mc.setMessage(msg);
		mc.addConfirmCallback(ccb);
		mc.addCancelCallback(clcb);
	}

	/// <summary>
	/// The spinner coroutine stops and hides the loading popup if this differs from the value it
	/// was started with.
	/// </summary>
	private static int delayInstance = 0;

	private IEnumerator SetVisibleLoadingDelay(int currentDelayInstance)
	{
		float currentTime = Time.time;
		
		// Turns the "Loading" child 360 degrees per second about z for up to 10 seconds, about ten
		// full turns; after that the spinner stops but the popup stays active until loadingEnd.
		while( Time.time - currentTime < 10 )
		{
            // Stops the loop if the popup reference has gone null.
            if (loadingPopup == null) break;

			Transform loadingObj = loadingPopup.transform.FindChild("Loading");
			if (loadingObj != null) loadingObj.transform.eulerAngles += new Vector3(0, 0, 360 * Time.deltaTime);

            if (delayInstance != currentDelayInstance)
            {
                loadingPopup.SetActive(false);
                yield break;
            }
			
			yield return null;
		}
	} 

	// 로딩 팝업을 띄운다 (isForce: loadingEnd(true) 로만 닫힌다). 도는 표시는 10 초 동안 돈다.
	public void loadingStart(bool isForce = false)
	{
		if(loadingPopup == null) {
			return;
		}

		if(isForce) {
			isForceLoading = true;
		}
		loadingPopup.SetActive(true);
		// Stopping by name first keeps only one spinner coroutine running per controller when
		// loadingStart is called again.
		StopCoroutine("SetVisibleLoadingDelay");
		StartCoroutine("SetVisibleLoadingDelay", delayInstance);
	}

	public void loadingEnd(bool isForce = false)
	{
		if(loadingPopup == null) {
			return;
		}
		
		// A non-forced end is ignored while a forced load is active; for example forceLoadingStart
		// followed by the SetLoading closure leaves the popup up until forceLoadingEnd.
		if(!isForceLoading || isForce) {
			loadingPopup.SetActive(false);
			isForceLoading = false;
		}		
	}

	public void drawingStart() {
		if(drawingPopup == null) {
			return;
		}
		drawingPopup.SetActive(true);
	}
			
	public void drawingEnd() {
		if(drawingPopup == null) {
			return;
		}
		drawingPopup.SetActive(false);
	}
	
	public void setMessageHero(KNB hero) {
        // Heroes send their rank as REWARD_CNT; the other reward kinds below always send a count
        // of 1.
        RewardInfo(new RewardInfo { REWARD_TYPE = "HERO", REWARD_VALUE = hero.HERO_IDX, REWARD_CNT = hero.RANK });
	}

	public void setHero(KNB hero) {
        RewardInfo(new RewardInfo { REWARD_TYPE = "HERO", REWARD_VALUE = hero.HERO_IDX, REWARD_CNT = hero.RANK });
	}
	
	public void setEssence(VMB essence) {
        RewardInfo(new RewardInfo { REWARD_TYPE = "ESSENCE", REWARD_VALUE = essence.ESSENCE_IDX, REWARD_CNT = 1 });
	}
	
	public void setItem(Item item) {
        RewardInfo(new RewardInfo { REWARD_TYPE = "ITEM", REWARD_VALUE = item.ITEM_IDX, REWARD_CNT = 1 });
	}
	
	public void setAccessory(BMB accInfo) {
        RewardInfo(new RewardInfo { REWARD_TYPE = "ACCESSORY", REWARD_VALUE = accInfo.ACCESSORY_IDX, REWARD_CNT = 1 });
	}

	public void setAchievementReward(UserAchievement achievement ) {
		achievementRewardPopup.SetActive (true);
		achievementRewardPopup.GetComponent<RewardController> ().setAchievementMessage (achievement, null);
	}
		
	public void closeUnitInfoPopup()
	{
	}
	
	public void showNoticeLog()
	{
		defenceLogPopup.SetActive(true);
	}

	public void showHeroInvenExtendPopup()
	{
		UserInfo heroBag = MainDataManager.GetEquipCharManager().gmp ();
		// At or above the maximum the player gets a toast and the popup is not opened; for example
		// a count of 200 against a maximum of 200 is refused.
		if (heroBag.UNIT_COUNT >= MainDataManager.GetStageManager().cjf.heroBagMaxCount) {
			MainViewController.ToastAlert(MR.B("더 이상 확장할 수 없습니다."));
			return;
		}

		heroInventoryExtendPopup.SetActive(true);
	}

	public void showItemInvenExtendPopup()
	{
		UserInfo itemBagInfo = MainDataManager.GetEquipCharManager().gmp ();
		if (itemBagInfo.ITEM_COUNT >= MainDataManager.GetStageManager().cjf.itemBagMaxCount) {
			MainViewController.ToastAlert(MR.B("더 이상 확장할 수 없습니다."));
			return;
		}

		itemInventoryExtendPopup.SetActive(true);
	}

	public void showCheckHeroInvenPopup(voidCallBack yes, voidCallBack no)
	{
        checkHeroInventoryPopup.SetActive(true);

		CheckHeroInventoryController chic = checkHeroInventoryPopup.GetComponent<CheckHeroInventoryController>();
		chic.setCallBack(yes, no);
	}
	
	public void showCheckHeroInvenPopup(voidCallBack yes, voidCallBack no, int required_space)
	{
		// Here the callbacks and required space are set before the popup is activated, so they are
		// in place when it becomes active; the two-argument overload activates first and
		// configures afterwards.
		CheckHeroInventoryController chic = checkHeroInventoryPopup.GetComponent<CheckHeroInventoryController>();
		chic.setCallBack(yes, no);
		chic.setRequiredSpace(required_space);
		
		checkHeroInventoryPopup.SetActive(true);
	}
	
	public void showCheckItemInvenPopup(voidCallBack yes, voidCallBack no)
	{
		checkItemInventoryPopup.SetActive(true);

		CheckItemInventoryController chic = checkItemInventoryPopup.GetComponent<CheckItemInventoryController>();
		chic.setCallBack(yes, no);
	}
	
	public void showCheckItemInvenPopup(voidCallBack yes, voidCallBack no, int required_space)
	{
		CheckItemInventoryController chic = checkItemInventoryPopup.GetComponent<CheckItemInventoryController>();
		chic.setCallBack(yes, no);
		chic.setRequiredSpace(required_space);
		
		checkItemInventoryPopup.SetActive(true);
	}
	
	public void showNoHeroInvenPopup()
	{
		noHeroInventoryPopup.SetActive(true);
	}

	public void showNoItemInvenPopup()
	{
		noItemInventoryPopup.SetActive(true);
	}
	
	public void showSpotLayer() {
        GameLog.Print("Show Spot Layer ");
	}

	public void closePaymentGemLayer(){
		paymentGemPopup.SetActive (false);
	}

	public void showFirstPurchaseLayer() {
		firstPurchasePopup.GetComponent<FirstPurchaseController>().showFirstPurchase();
	}

	public void showSpecialProductLayer(bool is_pre) {
		// When BR.gbl() returns false the special product popup is not shown at all.
		if(!BR.gbl()){
			return;
		}

		specialProductPopup.GetComponent<SpecialProductController>().showSpecialProduct(is_pre);
	}

	public void closeSpecialProductLayer(){
		specialProductPopup.GetComponent<SpecialProductController> ().nextSpecialProduct ();
	}

	public GameObject showRecipe(GameObject parentObj) {
        recipePopup.SetActive(true);
		// Reparents the shared recipe popup under the caller and changes only its z, keeping x and
		// y; the caller gets the popup back to work with.
		recipePopup.transform.parent = parentObj.transform;
		recipePopup.transform.localPosition = new Vector3(recipePopup.transform.localPosition.x, recipePopup.transform.localPosition.y, -10000);
		return recipePopup;
	}

	public void closeRecipe() {
		recipePopup.SetActive (false);
	}

	public GameObject showEquipUpgrade(GameObject parentObj) {
        equipUpgradePopup.SetActive(true);
		equipUpgradePopup.transform.parent = parentObj.transform;
		equipUpgradePopup.transform.localPosition= new Vector3(equipUpgradePopup.transform.localPosition.x, equipUpgradePopup.transform.localPosition.y, -11000);
		return equipUpgradePopup;
	}

	public void closeEquipUpgrade() {
		equipUpgradePopup.SetActive (false);
	}

	public GameObject showEquipLevelUp(GameObject parentObj) {
		equipLevelUpPopup.SetActive(true);
		equipLevelUpPopup.transform.parent = parentObj.transform;
		equipLevelUpPopup.transform.localPosition= new Vector3(equipUpgradePopup.transform.localPosition.x, equipUpgradePopup.transform.localPosition.y, -20000);
		return equipLevelUpPopup;
	}

	public void closeEquipLevelUp() {
		equipLevelUpPopup.SetActive (false);
	}

	public void vipLevelup(int prev_vip_lv, int current_vip_lv) {
		if(vipInfoPopup != null) {
			
		}
	}

	public void enterArena() {
		// When the league is not open yet, the reason is read from a ContentOpenInfo: a "STAGE"
		// check looks up the stage at LEVEL minus one (LEVEL 5 uses 4) and names it, and any other
		// check type reports LEVEL as the required account level.
		bool is_open = MainDataManager.GetStageManager().gie("LEAGUE", 1);
		if(is_open) {
			GameObject.Find ("00_Common").GetComponent<MenuController>().setLeagueLayer ();
		} else {
			ContentOpenInfo check = MainDataManager.GetStageManager().gif("LEAGUE", 1);
			if(check.CHECK_TYPE == "STAGE") {
				StageInfo smb = MainDataManager.GetQuestManager().git(check.LEVEL-1);
				// No message is shown when no stage is found for that index.
				if(smb != null)
					MainViewController.ToastAlert(MR.B("스테이지 [_STAGE_NAME_] 클리어 후 입장 가능합니다.").Replace("_STAGE_NAME_", smb.STAGE_NAME));
			} else {
				MainViewController.ToastAlert(MR.B("계정LV _LEVEL_이상 입장 가능합니다.").Replace("_LEVEL_", check.LEVEL.ToString()));
			}
		}
	}

	public void showContinue7AttendPopup() {
		continue7AttendPopup.SetActive(true);
	}

	public void showEventListPopup() {
		eventListPopup.SetActive(true);
	}

	public GameObject showPackageProductInfo(){
		packageProductPopup.SetActive(true);
		return packageProductPopup;
	}

	public GameObject showEventProductInfo() {
		eventInfoPopup.SetActive (true);
		return eventInfoPopup;
	}

	public void showChangeNamePopup() {
		changeNamePopup.SetActive(true);
	}

	public static void doSummon(RankRewardResult summon, string resourceType, int resourceValue = 1){
		// "HERO" rewards go to the hero result object, which also gets resourceValue; every other
		// type goes to the equipment result, told only whether resourceType is exactly "GEM".
		switch (summon.REWARD_TYPE) {
		case "HERO":
			if(SummonHeroObject == null) {
				SummonHeroObject = (GameObject)GameObject.Instantiate(Resources.Load("Popup/new_gacha_A", typeof(GameObject)));
				SummonHeroObject.name = "RESULT_GACHA";
			}
			SummonHeroResultController shrc = SummonHeroObject.GetComponent<SummonHeroResultController>();
			shrc.setHeroInfo(summon, resourceType, resourceValue);
			break;
		default:
			if(SummonEquipObject == null) {
				SummonEquipObject = (GameObject)GameObject.Instantiate(Resources.Load("Popup/new_gacha_ITEM", typeof(GameObject)));
				SummonEquipObject.name = "RESULT_GACHA";
			}
			SummonEquipResult2Controller serc = SummonEquipObject.GetComponent<SummonEquipResult2Controller>();
			serc.setEquipInfo(summon, "GEM" == resourceType);
			break;
		}
	}

	public void showHandbookPopup(string type, int key) {
		if(handbookPopup != null) {
			handbookPopup.SetActive(true);
			HandbookController hbc = handbookPopup.GetComponent<HandbookController>();
			if(hbc != null) {
				hbc.setTarget(type, key);
			}
		}
	}

	public void showTerm(string term_id) {
		MainDataManager.GetFirebaseManager().O(term_id);
	}

	public void showHelp2(string help_id) {
		// Logs the id with a value from the define manager before passing the id on to the
		// Firebase manager.
		GameLog.Print(help_id + "  " + MainDataManager.GetDefineManager().gik(help_id));
		MainDataManager.GetFirebaseManager().P(help_id);
	}
}
