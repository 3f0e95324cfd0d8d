/*
 * Fills one item-detail popup from one of four sources: a shop product, a plain item, the player's
 * own item, or an item belonging to a visited player. Each set method writes the same labels,
 * sliders and stat spinners, and records in showType which source is shown. Only the product view
 * turns on the payment layer and leads to buyItem, which checks bag space and funds, asks for
 * confirmation, then calls MainDataManager.buyItem with the _buyItem overloads as callbacks. For
 * an owned item, the popup stores its sequence in MainDataManager so that USER_INFO events can
 * reload and redraw it through itemUpdate.
 */
using UnityEngine;
using ProductItem = A.ItemProductInfo;
using BuyItemResult = A.VLB;
using SellUserItemResult = A.SMB;
using MainQuestInfo = A.UserInfo;

/// <summary>
/// 아이템 / 가방아이템 정보
/// </summary>
public class ItemInfoPopupController : MonoBehaviour {

	public UILabel itemNameLabel;
	public UILabel itemLevelLabel;
	public UILabel itemExpLabel;
	public UISlider itemExpSlider;
	public UISlider rankSlider;
	public UISprite itemImageSprite;
	public UISprite itemLeagueSprite;
	public UILabel powerLabel;
	public UILabel staminaLabel;
	public UISprite staminaSprite;
	public UILabel strengthLabel;
	public UISprite strengthSprite;
	public UILabel intelligenceLabel;
	public UISprite intelligenceSprite;
	public UILabel agilityLabel;
	public UISprite agilitySprite;
	public GameObject paymentInfoLayer;
	public UISprite paymentTypeSprite;
	public UILabel paymentValueLabel;
	
	public UnitItemListController uiListController;
	
	private string showType = string.Empty;
	/// <summary>
	/// Set only by setProductItemInfo; buyItem and both _buyItem overloads read it, so they need a
	/// product to have been shown first.
	/// </summary>
	private ProductItem productItem;
	private Item item;
	/// <summary>
	/// Set only by the UserItem overload of setItemInfo, and kept when another kind of item is
	/// shown later; itemUpdate relies on showType to tell whether it is still on screen.
	/// </summary>
	private UserItem userItem;

	// Use this for initialization
	void Start () {
		// Registers itemUpdate so that any USER_INFO change redraws an owned item that is still
		// shown.
		MainDataManager.instance.AddEvent(DATA_EVENT_TYPE.USER_INFO, gameObject, new MainDataManager.OnEvent(itemUpdate));					
	}

	void OnDisable () {
	}

	/// <summary>
	/// If a list controller is attached, calls its endPointer each time the popup opens.
	/// </summary>
	void OnEnable () {
		if(this.uiListController != null){
			this.uiListController.endPointer();
		}
	}

	/// <summary>
	/// Sets the product item info.
	/// </summary>
	/// <param name="productItem">Product item.</param>
	public void setProductItemInfo(ProductItem productItem) {
		Debug.Log("ITEM POPUP : setProductItemInfo ");
		this.productItem = productItem;
		this.itemNameLabel.text = productItem.NAME;
		this.itemLevelLabel.text = 1+string.Empty;
		if(itemExpLabel != null){
			this.itemExpLabel.text = "0%";
		}
		if(itemExpSlider != null){
			this.itemExpSlider.sliderValue = 0;
		}
		// Rank is shown as a fraction of 7, e.g. RANK 3 gives about 0.43 and RANK 7 fills the
		// slider.
		this.rankSlider.sliderValue = productItem.RANK/7.0f;
		this.itemImageSprite.spriteName = this.fillZero(productItem.ICON);
		if(itemLeagueSprite != null){
			this.itemLeagueSprite.spriteName = MainDataManager.instance.getLeagueInfo(productItem.REQUIRE_LEAGUE_IDX).LEAGUE_IMG;
		}
		this.setStat(this.staminaLabel, this.staminaSprite, productItem.STAMINA);
		this.setStat(this.strengthLabel, this.strengthSprite, productItem.STRENGTH);
		this.setStat(this.intelligenceLabel, this.intelligenceSprite, productItem.INTELLIGENCE);
		this.setStat(this.agilityLabel, this.agilitySprite, productItem.AGILITY);
		this.paymentInfoLayer.SetActive(true);
		// The "#,0" format adds group separators, e.g. 15000 becomes "15,000".
		this.paymentValueLabel.text = string.Format("{0:#,0}", productItem.PAYMENT_VALUE);
		// The checks are independent; a PAYMENT_TYPE other than these three leaves the sprite as
		// it was.
		if(productItem.PAYMENT_TYPE.Equals("GOLD")){
			this.paymentTypeSprite.spriteName = "Icon_Money_Gold";
		}
		if(productItem.PAYMENT_TYPE.Equals("GEM")){
			this.paymentTypeSprite.spriteName = "Icon_Money_Crystal";
		}
		if(productItem.PAYMENT_TYPE.Equals("TICKET")){
			this.paymentTypeSprite.spriteName = "Icon_Money_Ticket";
		}
	}

	/// <summary>
	/// Sets the item info.
	/// </summary>
	/// <param name="item">Item.</param>
	public void setItemInfo(Item item) {
		Debug.Log("ITEM POPUP : setItemInfo ");
		this.showType = "ITEM";
		this.item = item;
		this.itemNameLabel.text = this.item.NAME;
		this.itemLevelLabel.text = 1+string.Empty;
		if(itemExpLabel != null){
			this.itemExpLabel.text = "0%";
		}
		if(itemExpSlider != null){
			this.itemExpSlider.sliderValue = 0;
		}
		this.rankSlider.sliderValue = item.RANK/7.0f;
		this.itemImageSprite.spriteName = this.fillZero(item.ICON);
		this.setStat(this.staminaLabel, this.staminaSprite, item.STAMINA);
		this.setStat(this.strengthLabel, this.strengthSprite, item.STRENGTH);
		this.setStat(this.intelligenceLabel, this.intelligenceSprite, item.INTELLIGENCE);
		this.setStat(this.agilityLabel, this.agilitySprite, item.AGILITY);
		this.paymentInfoLayer.SetActive(false);
	}
	
	public void setItemInfo(UserItem userItem) {
		Debug.Log("ITEM POPUP : setItemInfo UserItem");
		showType = "USER_ITEM";
		this.userItem = userItem;
		// Records the sequence in MainDataManager; itemUpdate later reads it back with
		// getUserItemSeq to fetch fresh data for this item.
		MainDataManager.instance.setUserItem(userItem.USER_ITEM_SEQ);
		this.itemNameLabel.text = this.userItem.NAME;
		this.itemLevelLabel.text = userItem.LEVEL+string.Empty;
		if(itemExpLabel != null){
			this.itemExpLabel.text = userItem.ITEM_EXP_PERC+"%";
		}
		if(itemExpSlider != null){
			this.itemExpSlider.sliderValue = 0;
		}
		this.rankSlider.sliderValue = userItem.RANK/7.0f;
		this.itemImageSprite.spriteName = this.fillZero(userItem.ICON);
		this.setStat(this.staminaLabel, this.staminaSprite, userItem.STAMINA);
		this.setStat(this.strengthLabel, this.strengthSprite, userItem.STRENGTH);
		this.setStat(this.intelligenceLabel, this.intelligenceSprite, userItem.INTELLIGENCE);
		this.setStat(this.agilityLabel, this.agilitySprite, userItem.AGILITY);
		if(paymentInfoLayer != null){
			this.paymentInfoLayer.SetActive(false);
		}
	}

	/// <summary>
	/// 친구찾기로 들어와서 표시될 UserItem설정
	/// </summary>
	public void setVisitUserItem(){
		Debug.Log("ITEM POPUP : setVisitUserItem");
		showType = "V_USER_ITEM";
		
		UserItem userItem = MainDataManager.instance.getVisitUserItem();
		
		this.itemNameLabel.text = userItem.NAME;
		this.itemLevelLabel.text = userItem.LEVEL+string.Empty;
		if(itemExpLabel != null){
			this.itemExpLabel.text = string.Empty;
		}
		if(itemExpSlider != null){
			this.itemExpSlider.sliderValue = 0;
		}
		this.rankSlider.sliderValue = userItem.RANK/7.0f;
		this.itemImageSprite.spriteName = this.fillZero(userItem.ICON);
		this.setStat(this.staminaLabel, this.staminaSprite, userItem.STAMINA);
		this.setStat(this.strengthLabel, this.strengthSprite, userItem.STRENGTH);
		this.setStat(this.intelligenceLabel, this.intelligenceSprite, userItem.INTELLIGENCE);
		this.setStat(this.agilityLabel, this.agilitySprite, userItem.AGILITY);
		if(paymentInfoLayer != null){
			this.paymentInfoLayer.SetActive(false);
		}
	}

	/// <summary>
	/// Itemid의 네자리를 맞추기위함.
	/// </summary>
	/// <returns>The zero.</returns>
	/// <param name="icon">Icon.</param>
	public string fillZero(string icon) {
		string pre = "0000" + icon;
		return pre.Substring(pre.Length-4);
	}

	/// <summary>
	/// Sets the stat.
	/// </summary>
	/// <param name="label">Label.</param>
	private void setStat(UILabel label, UISprite sprite, int value) {
		NumberSpinner numberSpinner = label.gameObject.GetComponent<NumberSpinner>();
		if(label != null) {
			numberSpinner = label.gameObject.GetComponent<NumberSpinner>();
			if(numberSpinner == null) {
				label.gameObject.AddComponent<NumberSpinner>();
				numberSpinner = label.gameObject.GetComponent<NumberSpinner>();
				numberSpinner.preFix = "+";
			}
		}
		numberSpinner.SetValue( (float) value);
		if(value == 0){
			label.alpha = 32.0f;
			sprite.alpha = 32.0f;
		} else {
			label.alpha = 1.0f;
			sprite.alpha = 1.0f;
		}
	}

	/// <summary>
	/// 아이템 구매
	/// </summary>
	public void buyItem() {
		// Bag capacity is read from ITEM_COUNT on the user info; if the current count has reached
		// it, the full-inventory popup is shown and nothing is bought.
		MainQuestInfo userInfo = MainDataManager.instance.getQuestMainMenuInfo();
		int itemCount = MainDataManager.instance.getUserItemCount();
		if(itemCount >= userInfo.ITEM_COUNT){
			GameObject.Find("00_Common").GetComponent<MainViewController>().showNoItemInvenPopup();
			return;
		}

		float targetPoint = this.productItem.PAYMENT_VALUE;
		string paymentType = this.productItem.PAYMENT_TYPE;
		// Picks the balance that matches the payment type; an unknown type counts as 0, so any
		// positive price fails the check below.
		float totalPoint;
		if(paymentType.Equals("GOLD")){
			totalPoint = userInfo.GOLD;
		} else if(paymentType.Equals("TICKET")){
			totalPoint = userInfo.TICKET;
		} else if(paymentType.Equals("GEM")){
			totalPoint = userInfo.GEM;
		} else {
			totalPoint = 0;
		}

		Debug.Log("BUY HERO!");

		// E.g. a GOLD price of 1500 against 1200 gold shows the shortage alert, while 2000 gold
		// leads to a confirmation that shows "1,500".
		if(targetPoint > totalPoint) {
			GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MultiLang.getInstance().get("구매자원이 부족합니다."));
		} else {
			string confirmMsg = string.Empty;
			if(this.productItem.PAYMENT_TYPE.Equals("GOLD")){
				confirmMsg = MultiLang.getInstance().get("_PAYMENT_VALUE_ 골드를 사용하여 장비를 구매하시겠습니까?").Replace("_PAYMENT_VALUE_", string.Format("{0:#,0}", this.productItem.PAYMENT_VALUE));	
			}
			if(this.productItem.PAYMENT_TYPE.Equals("GEM")){
				confirmMsg = MultiLang.getInstance().get("보석 _PAYMENT_VALUE_개를 사용하여 장비를 구매하시겠습니까?").Replace("_PAYMENT_VALUE_", string.Format("{0:#,0}", this.productItem.PAYMENT_VALUE));	
			}
			if(this.productItem.PAYMENT_TYPE.Equals("TICKET")){
				confirmMsg = MultiLang.getInstance().get("티켓 _PAYMENT_VALUE_개를 사용하여 장비를 구매하시겠습니까?").Replace("_PAYMENT_VALUE_", string.Format("{0:#,0}", this.productItem.PAYMENT_VALUE));	
			}

			// The parameterless _buyItem runs only if the player confirms.
			GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(confirmMsg, _buyItem);
		}
	}

	public void _buyItem(){
		// Passes the result overload as the callback, so the popup closes and the success alert
		// appears only after the purchase responds.
		MainDataManager.instance.buyItem(this.productItem.PRODUCT_ITEM_SEQ, _buyItem);
	}

	public void _buyItem(BuyItemResult result) {					
		// Hides the popup before showing the success alert.
		this.gameObject.SetActive(false);
		GameObject.Find("00_Common").GetComponent<MainViewController>().alert(MultiLang.getInstance().get("구매를 완료했습니다. 장비 메뉴에서 새로운 장비를 확인하세요."));					

		string eventQueryStr = "Subtract";
		string settle = this.productItem.PAYMENT_TYPE;
		switch(settle){
		case "GOLD":
			eventQueryStr += "Gold";
			break;
		case "GEM":
			eventQueryStr += "Gem";
			break;
		case "TICKET":
			eventQueryStr += "Ticket";
			break;
		}
	}

	/// <summary>
	/// 장비 가방 업그래이드 레이어를 보여줌
	/// </summary>
	public void setInventoryUpgradeLayer(){
		// The selected item must be stored before the upgrade layer opens, because that layer
		// reads it from MainDataManager.
		MainDataManager.instance.setSelectedBagItemInfo(this.userItem);
		GameObject.Find("00_Common").GetComponent<MenuController>().setInventoryUpgradeLayer();
	}
	
	public void sellItem() {
		// Starts a sell check for the owned item. _sellItem then receives the result and shows a
		// confirmation with the item name and the result's GOLD amount, with doSellItem as the
		// confirm action.
		MainDataManager.instance.confirmSellUserItem(userItem.USER_ITEM_SEQ, _sellItem);
	}

	public void _sellItem(SellUserItemResult br){
		
		GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(MultiLang.getInstance().get("<_ACC_NAME_>\n[FFFF00]_GOLD_ 골드[-]에 판매하시겠습니까?")
		                                                                        .Replace("_ACC_NAME_", this.userItem.NAME)
		                                                                        .Replace("_GOLD_", br.GOLD.ToString())
		                                                                        , doSellItem);
	}

	public void doSellItem(){
	}

	/// <summary>
	/// Refreshes the shown user item.
	/// </summary>
	public void itemUpdate() {
		// Redraws only when an owned item was set and is still the kind on screen; product, plain
		// and visited views are skipped.
		if (this.userItem != null) {
			if(this.showType == "USER_ITEM"){
				long userItemSeq = MainDataManager.instance.getUserItemSeq();
				UserItem uint1 = MainDataManager.instance.getUserItem(userItemSeq);
				setItemInfo(uint1);
			}
		}
	}
	
	public void setUnitItem(){
		// Hands the shown item to the list controller's selection view and hides the popup;
		// without a list controller nothing happens.
		if(uiListController != null){
			uiListController.setSelectView(userItem);
			this.gameObject.SetActive(false);
		}
	}
}
