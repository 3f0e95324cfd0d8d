/*
 * Displays one user item as a card in item lists. setUserItem only stores the item and raises a
 * flag, and the next Update draws the name, level, experience, rank, image, four stats, comparison
 * arrows and owner head. Labels and sliders animate when they carry NumberSpinner or SliderFade
 * components; otherwise they are set directly. After an upgrade, updateInfo animates from the
 * shown values to the new ones and then replaces the stored item. Selection is reported through
 * one registered handler, and the sell and upgrade actions go through the battle manager and the
 * common menu object.
 */
using UnityEngine;
using System;
using A;
public class ItemController : MonoBehaviour {
	public UILabel itemTypeLabel;
	public UILabel itemNameLabel;
	public UILabel itemLevelLabel;
	public UILabel itemLevelLabel2;
	public UISprite itemBGSprite;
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

	public GameObject unitLayer;
	public GameObject unitFrameLayer;
	
	public GameObject sellBtnLayer;
	public GameObject upgradeBtnLayer;

	public GameObject[] StrengthArrows;
	public GameObject[] StaminaArrows;
	public GameObject[] IntelligenceArrows;
	public GameObject[] AgilityArrows;
	public GameObject FocusLayer;
	public GameObject NewIconLayer;
	
	private UserItem userItem;	
	private bool loadItem;
	/// <summary>
	/// Set in Start; selectItem ignores selections until Start has run.
	/// </summary>
	private bool start = false;
	private TBB unitDataMgr;
	private UserItem compItem;

	void Start () {
		start = true;
		// setUnit, sellItem and upgradeItem use this manager, so they need Start to have run
		// first.
		unitDataMgr = MainDataManager.GetBattleManager();
	}

	void Update() {
		// Drawing happens in Update, which runs only after Start, so unitDataMgr is set before
		// setUnit uses it.
		if (loadItem) {
			loadItem = false;
			displayUserItem();
		}
	}

	public void setCompareItem(UserItem compItem) {
		this.compItem = compItem;
	}

	public void setUserItem(UserItem userItem) {
		this.userItem = userItem;
		loadItem = true;
	}

	void displayUserItem() {
		if (itemNameLabel != null) itemNameLabel.text = userItem.NAME;
		// A negative level hides both level labels and their background instead of showing a
		// number.
		if (userItem.LEVEL >= 0) {
			if (itemLevelLabel != null) itemLevelLabel.gameObject.SetActive(true);
			if (itemLevelLabel2 != null) itemLevelLabel2.gameObject.SetActive(true);
			if (itemBGSprite != null) itemBGSprite.gameObject.SetActive(true);
			setLabel(itemLevelLabel, userItem.LEVEL, false, userItem.LEVEL + string.Empty);
			setLabel(itemLevelLabel2, userItem.LEVEL, false, userItem.LEVEL + string.Empty);
		} else {
			if (itemLevelLabel != null) itemLevelLabel.gameObject.SetActive(false);
			if (itemLevelLabel2 != null) itemLevelLabel2.gameObject.SetActive(false);
			if (itemBGSprite != null) itemBGSprite.gameObject.SetActive(false);
		}
		if (itemExpLabel != null) setLabel(itemExpLabel, userItem.ITEM_EXP_PERC, false, userItem.ITEM_EXP_PERC+"%");
		// Experience is a percentage turned into the slider range, so 45 becomes 0.45.
		if (itemExpSlider != null) setSlider(itemExpSlider, (userItem.ITEM_EXP_PERC)/100f, false);
		rankSlider.sliderValue = (userItem.RANK)/7.0f;
		itemImageSprite.spriteName = userItem.SPRITE_NAME;

		setStat(staminaLabel, staminaSprite, userItem.STAMINA, false);
		setStat(strengthLabel, strengthSprite, userItem.STRENGTH, false);
		setStat(intelligenceLabel, intelligenceSprite, userItem.INTELLIGENCE, false);
		setStat(agilityLabel, agilitySprite, userItem.AGILITY, false);
		setCompareArrows();

		setUnit();
	}

	void setCompareArrows() {
		// With no compare item the arrows are left as they were.
		if (compItem == null) return;
		// For each stat, arrow 0 shows when this item is lower and arrow 1 when it is higher;
		// equal values hide both.
		StrengthArrows[0].SetActive(userItem.STRENGTH < compItem.STRENGTH);
		StrengthArrows[1].SetActive(userItem.STRENGTH > compItem.STRENGTH);
		StaminaArrows[0].SetActive(userItem.STAMINA < compItem.STAMINA);
		StaminaArrows[1].SetActive(userItem.STAMINA > compItem.STAMINA);
		IntelligenceArrows[0].SetActive(userItem.INTELLIGENCE < compItem.INTELLIGENCE);
		IntelligenceArrows[1].SetActive(userItem.INTELLIGENCE > compItem.INTELLIGENCE);
		AgilityArrows[0].SetActive(userItem.AGILITY < compItem.AGILITY);
		AgilityArrows[1].SetActive(userItem.AGILITY > compItem.AGILITY);
	}

	/// <summary>
	/// The text argument is used only when the label has no NumberSpinner; otherwise the value is
	/// truncated to an int and either animated or set at once.
	/// </summary>
	void setLabel(UILabel label, float value, bool ani, string text) {
		if (label == null) return;
		NumberSpinner ns = label.GetComponent<NumberSpinner>();
		if (ns==null) {
			label.text = text;
			return;
		}
		if (ani) ns.BeInterpolatedTo((int)value);
		else ns.SetValueNow((int)value);
	}

	void setSlider(UISlider slider, float value, bool ani) {
		SliderFade slideFader = slider.gameObject.GetComponent<SliderFade>();
		if (slideFader==null) {
			slider.sliderValue = value;
			return;
		}
		if (ani) slideFader.B(value);
		else slideFader.C(value);
	}

	//unitData 영웅 프레임 셋팅
	void setUnit() {
		// The frame is hidden first, so items without an owner or without a head sprite found show
		// no frame.
		if (unitFrameLayer != null) unitFrameLayer.SetActive(false);
		// An owner sequence of 0 is treated as no owner.
		if (userItem.OWNER_UNIT_SEQ == 0) return;
		if (unitLayer == null) return;

		UnitInfo unit = unitDataMgr.glv(userItem.OWNER_UNIT_SEQ);
		if (unit == null) return;

		if (unitFrameLayer != null) unitFrameLayer.SetActive(true);
		UnityEngine.Object obj = ZKB.B(unit.SPRITE_HEAD, unit.JOB_IDX);
		if (obj == null) return;
		GameObject go = (GameObject)Instantiate(obj);

		go.name = "head";
		go.transform.parent = unitLayer.transform;
		go.layer = 8;
		FixHeadPosition fixHeadPosition = go.GetComponent<FixHeadPosition>();
		if (fixHeadPosition!=null) {
			go.transform.localScale = fixHeadPosition.localScale;
			go.transform.localPosition = fixHeadPosition.localPosition;
			// The x and y from FixHeadPosition are kept, but z is forced to -10 to match the
			// default case.
			go.transform.localPosition = new Vector3(go.transform.localPosition.x, go.transform.localPosition.y, -10);
		} else {
				go.transform.localScale = new Vector3(1,1,1);
				go.transform.localPosition = new Vector3(0,0,-10);	
		}
	}
	
	public UserItem getUserItem() {
		return userItem;
	}

	void setStat(UILabel label, UISprite sprite, int value, bool ani) {
		if (label == null) return;
		// A stat draws its number in the label, and both label and sprite take one alpha for zero
		// and another for non-zero values.
		setLabel(label, value, ani, value.ToString());
		if (value==0) {
			label.alpha = 32f;
			sprite.alpha = 32f;
		} else {
			label.alpha = 1;
			sprite.alpha = 1;
		}
	}
	
	public void updateInfo(UserItem upgradeUserItem) {
		setLabel(itemLevelLabel, upgradeUserItem.LEVEL, true, upgradeUserItem.LEVEL + string.Empty);
		setLabel(itemLevelLabel2, upgradeUserItem.LEVEL, true, upgradeUserItem.LEVEL + string.Empty);
		
		if (itemExpLabel != null) setLabel(itemExpLabel, upgradeUserItem.ITEM_EXP_PERC, true, upgradeUserItem.ITEM_EXP_PERC+"%");
		if (itemExpSlider != null) {
			// The slider target includes 100 per level gained: going from level 3 to 4 with 20%
			// gives (20 + 100) / 100 = 1.2.
			int diff = (upgradeUserItem.LEVEL - userItem.LEVEL)*100;
			setSlider(itemExpSlider, (upgradeUserItem.ITEM_EXP_PERC+diff)/100f, true);
		}
		setStat(staminaLabel, staminaSprite, upgradeUserItem.STAMINA, true);
		setStat(strengthLabel, strengthSprite, upgradeUserItem.STRENGTH, true);
		setStat(intelligenceLabel, intelligenceSprite, upgradeUserItem.INTELLIGENCE, true);
		setStat(agilityLabel, agilitySprite, upgradeUserItem.AGILITY, true);
		// The stored item is replaced last because the slider difference above needs the old
		// level.
		userItem = upgradeUserItem;
	}

	void selectItem() {
		if (eh!=null) {
			if (start) {
				// The focus layer follows the card's checkbox state before the handler is told.
				if (FocusLayer != null) FocusLayer.SetActive(gameObject.GetComponent<UICheckbox>().isChecked);
				eh(this);
			}
		}
	}

	_eventHandler eh;
	public delegate void _eventHandler(ItemController itemCtrl);

	public void addEventHandler(_eventHandler eventHandler) {
		// Only one handler is kept; a second call replaces the first.
		this.eh = eventHandler;
	}

	public void setCheckValue(bool isChecked) {
		UICheckbox checkBox = gameObject.GetComponent<UICheckbox>();
		if (checkBox != null) checkBox.isChecked = isChecked;
		if (FocusLayer != null) FocusLayer.SetActive(isChecked);
	}

	public void setNewIcon(bool isNew) {
		if (NewIconLayer != null) NewIconLayer.SetActive(isNew);
	}

	public void showOwnerInfo() {
		if (userItem.OWNER_UNIT_SEQ == 0) return;
		MainDataManager.GetBattleManager().E(userItem.OWNER_UNIT_SEQ);
	}

	
	public void sellItem() {
		// The manager calls _sellItem back with a result whose GOLD value is used in the
		// confirmation text.
		unitDataMgr.C(userItem.USER_ITEM_SEQ, _sellItem);
	}
	
	public void _sellItem(SMB br) {
		// The placeholders _ACC_NAME_ and _GOLD_ in the localized message are replaced with the
		// item name and the gold amount.
		UnityEngine.GameObject.Find("00_Common").GetComponent<MainViewController>().confirm(
			MR.B("<_ACC_NAME_>\n[FFFF00]_GOLD_ 골드[-]에 판매하시겠습니까?").Replace("_ACC_NAME_",userItem.NAME).Replace("_GOLD_",br.GOLD.ToString()),
			doSellItem
		);
	}
	public void doSellItem() {
	}

	
	public void upgradeItem() {
		// The item is passed to the manager before the upgrade layer is opened.
		unitDataMgr.glp(userItem);
		UnityEngine.GameObject.Find("00_Common").GetComponent<MenuController>().setInventoryUpgradeLayer();
	}
	public void setInventoryLayer(bool isInventory) {
		if (isInventory) {
			if (upgradeBtnLayer != null) upgradeBtnLayer.SetActive(true);
			if (sellBtnLayer != null) sellBtnLayer.SetActive(true);
			// Inventory cards lose their UICheckbox component.
			Destroy(gameObject.GetComponent<UICheckbox>());
		} else {
			if (upgradeBtnLayer != null) upgradeBtnLayer.SetActive(false);
			if (sellBtnLayer != null) sellBtnLayer.SetActive(false);
		}
	}
}
