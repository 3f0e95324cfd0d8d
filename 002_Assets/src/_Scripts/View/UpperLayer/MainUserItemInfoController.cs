/*
 * Shows one user item's details (name, level, experience, rank, sprite, four stats and
 * description) and offers upgrade, unequip, sell and equip actions on it. Each public entry point
 * sets the button layers for its context and then calls setUserItem, which stores the item and
 * records its sequence as the selection in MainDataManager. Later actions and refreshes, such as
 * the UPGRADE_ITEM subscription and itemUpdate, re-read that stored item or selection, so one of
 * the set methods must run before them. Selling takes two callbacks: first a gold query, then a
 * confirm dialog.
 */
using UnityEngine;


public class MainUserItemInfoController : MonoBehaviour
{
    public UILabel itemNameLabel;
    public UILabel itemLevelLabel;
    public UILabel itemExpLabel;
    public UISlider itemExpSlider;
    public UISlider rankSlider;
	public UISprite itemImageSprite;
	public UISprite itemLeagueSprite;

	public UILabel staminaLabel;
	public UISprite staminaSprite;
	
	public UILabel strengthLabel;
	public UISprite strengthSprite;
	
	public UILabel intelligenceLabel;
	public UISprite intelligenceSprite;
	
	public UILabel agilityLabel;
	public UISprite agilitySprite;

	public UILabel HeroItemDescLabel;

	public GameObject clearEquipBtnLayer;
	public GameObject equipBtnLayer;
	public GameObject btnLayer;
	public UnitItemListController uiListController;

	/// <summary>
	/// Set only by setUserItem. refreshItem, upgrade, unequip, sell and setUnitItem all read it, so
	/// they need an earlier setUnitItemInfo, setHeroUnitItemInfo or setItemInfo call.
	/// </summary>
	private UserItem userItem;

    void Start()
    {
        MainDataManager.instance.Subscribe(Defines.MPEvent.UPGRADE_ITEM, gameObject, refreshItem);
    }
	
	/// <summary>
	/// Context for items equipped on a unit: the unequip buttons show and the equip buttons hide.
	/// </summary>
	public void setUnitItemInfo(UserItem userItem){
        if (clearEquipBtnLayer != null){
            clearEquipBtnLayer.SetActive(true);
        }
        
        if (equipBtnLayer != null){
            equipBtnLayer.SetActive(false);
        }
        
        setUserItem(userItem);
	}
	
	/// <summary>
	/// Hero context hides both button layers, so only the info is shown.
	/// </summary>
	public void setHeroUnitItemInfo(UserItem userItem){
        if (clearEquipBtnLayer != null){
            clearEquipBtnLayer.SetActive(false);
        }
        
        if (equipBtnLayer != null){
            equipBtnLayer.SetActive(false);
        }
        
        setUserItem(userItem);
	}

	/// <summary>
	/// Runs on UPGRADE_ITEM. A hidden panel skips it; otherwise the item is fetched again by its
	/// stored sequence so the upgraded values appear.
	/// </summary>
	public void refreshItem() {
        if (!gameObject.activeSelf) return;
		UserItem newItem = MainDataManager.instance.getUserItem(userItem.USER_ITEM_SEQ);
		setUserItem(newItem);
	}

	public void setItemInfo(UserItem userItem){
		clearEquipBtnLayer.SetActive(false);
		equipBtnLayer.SetActive(true);
		setUserItem(userItem);
	}
	
	private void setUserItem(UserItem userItem){
		this.userItem = userItem;
		// Records the selection in MainDataManager, and itemUpdate later reads it back through
		// GetSelectedUserItemSeq.
		MainDataManager.instance.SelectUserItem(userItem.USER_ITEM_SEQ);
		itemNameLabel.text = this.userItem.NAME;
        itemLevelLabel.text = userItem.LEVEL + "";
        
        if (itemExpLabel != null) {
            itemExpLabel.text = userItem.ITEM_EXP_PERC + "%";
        }
        
        if (itemExpSlider != null) { 
            itemExpSlider.sliderValue = 0;
        }
        

		if(rankSlider != null) {
			// Maps rank onto the slider in 7 steps: rank 7 fills it, and rank 3 gives 3/7, about
			// 0.43.
			rankSlider.sliderValue =  (float)userItem.RANK / 7.0f;
		}

		// Turns the experience percent into a 0–1 fraction, so 45 becomes 0.45.
		itemExpSlider.sliderValue = userItem.ITEM_EXP_PERC / 100.0f;
		
		itemImageSprite.spriteName = userItem.SPRITE_NAME;
		
		setStat(staminaLabel, staminaSprite, userItem.STAMINA);
		setStat(strengthLabel, strengthSprite, userItem.STRENGTH);
		setStat(intelligenceLabel, intelligenceSprite, userItem.INTELLIGENCE);
		setStat(agilityLabel, agilitySprite, userItem.AGILITY);

		// The description is replaced only when item data is found; otherwise the label keeps the
		// previous item's text.
		var itemData = MainDataManager.instance.getItem(userItem.ITEM_IDX);
		if(itemData != null) {
			HeroItemDescLabel.text = itemData.DESCRIPTION;
		}

	}
	
	/// <summary>
	/// Each stat is shown through a NumberSpinner on its label, added with a "+" prefix the first
	/// time. A zero stat gives the label and icon a different alpha from the 1 used for non-zero
	/// stats.
	/// </summary>
	private void setStat(UILabel label, UISprite sprite, int value){
		NumberSpinner ns = label.gameObject.GetComponent<NumberSpinner>();
		if(label != null) {
			ns = label.gameObject.GetComponent<NumberSpinner>();
			if(ns == null){
				ns = label.gameObject.AddComponent<NumberSpinner>();
				ns.preFix = "+";
			}
		}
		
		ns.SetValueNow(value);
		
		if(value == 0){
			label.alpha = 32;
			sprite.alpha = 32;
		}else{
			label.alpha = 1f;
			sprite.alpha = 1f;
		}
	}
	
	public void setInventoryUpgradeLayer(){
		// Upgrading only goes ahead below level 30. At level 30 or above a toast is shown and
		// nothing is queued.
		if(userItem.LEVEL < 30){
			MainDataManager.instance.UpgradeTempItemInventorySlot(userItem);
			GameObject.Find("00_Common").GetComponent<MenuController>().setInventoryUpgradeLayer();
		}else {
			MainViewController.ToastAlert("최대 성장 장비입니다.");
		}
	}
	
	public void clearUnitItem(){
		MainDataManager.instance.ClearUnitItem(userItem.USER_ITEM_SEQ, _clearUnitItem);
	}
	
	/// <summary>
	/// Callback of ClearUnitItem. It closes the panel whatever the result.
	/// </summary>
	public void _clearUnitItem(A.VLB ret){
		gameObject.SetActive(false);
	}
	
	public void sellItem(){
		MainDataManager.instance.GetGoldForSellingItem(userItem.USER_ITEM_SEQ, _sellItem);
	}
	
	/// <summary>
	/// Callback carrying the sale price. The confirm text shows the item name and br.GOLD in
	/// yellow, and doSellItem runs only on confirm.
	/// </summary>
	public void _sellItem(A.SMB br){
        MainViewController mvc = GameObject.Find("00_Common").GetComponent<MainViewController>();
        mvc.confirm("<"+ userItem.NAME+">\n[FFFF00]"+br.GOLD+" 골드[-]에 판매하시겠습니까?", doSellItem); 	
	}
	
	public void doSellItem(){
		// The sell request is sent only when the item has an owner unit, but the panel closes in
		// both cases.
		if(userItem.OWNER_UNIT_SEQ > 0){			
			MainDataManager.instance.SellUnitItem(userItem.USER_ITEM_SEQ, userItem.OWNER_UNIT_SEQ);
		}
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Reloads from the selection stored in MainDataManager rather than from this.userItem, and
	/// switches to the equip-button context.
	/// </summary>
	public void itemUpdate(){
		if(userItem != null){
			long userItemSeq = MainDataManager.instance.GetSelectedUserItemSeq();

			UserItem newItem = MainDataManager.instance.getUserItem(userItemSeq);

			setItemInfo(newItem);
		}
	}

	/// <summary>
	/// Passes the item to the list controller so a unit can be picked, then hides. Without a list
	/// controller nothing happens.
	/// </summary>
	public void setUnitItem() {
		if(uiListController != null) {
			uiListController.setSelectView(userItem);
			gameObject.SetActive(false);
		}
	}
	
}
