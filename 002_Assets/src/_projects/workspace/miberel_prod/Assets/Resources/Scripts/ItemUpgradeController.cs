/*
 * Runs an item upgrade screen with a grid of material candidates and a material and result panel.
 * Enabling the object sets loadList, and the next Update loads the target item and builds the grid
 * with a coroutine. Checking a slot sends control through ItemSlotController.selectItem into
 * selectSlot. selectSlot updates srcUserItemDic, the material icons and a projected result, which
 * unitDataMgr.calcUpgradeItem returns to _setUpgradeItem. checkUpdateCondition sends the request,
 * and UpgradeResult, registered in Start, removes consumed slots and resets the panel. The type
 * and order popups hide or rename slots and then reposition the grid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameCore;

public class ItemUpgradeController : MonoBehaviour {
	public GameObject slotGrid;
	public GameObject ItemSlot;

	public ItemController targetItemInfo;

	public UILabel countLabel;

	/// <summary>
	/// Maximum number of materials that can be selected.
	/// </summary>
	int upgradeSrcCount = 5;
	public UILabel upgradeGoldLabel;
	public UISprite[] upgradeSrcArray;

	public UILabel upgradeStrengthLabel;
	public UILabel upgradeStaminaLabel;
	public UILabel upgradeIntelligenceLabel;
	public UILabel upgradeAgilityLabel;

	public UILabel upgradeLevelLabel;
	public UISlider upgradeLevelSlider;

	public UIPopupList list1;
	public UIPopupList list2;

	public GameObject emptyLayer;

	UnitDataManager unitDataMgr;
	UserDataManager userDataMgr;

	float cellWidth = 0;
	float cellHeight = 0;
	List<UserItem> userItemList;
	int showItemType;

	UserItem targetItem;
	
	bool loadList;

	/// <summary>
	/// Keyed by USER_ITEM_SEQ, so adding the same item again replaces it instead of duplicating it.
	/// The enumeration order decides which sprite shows which icon.
	/// </summary>
	Dictionary<long, UserItem> srcUserItemDic;
	
	/// <summary>
	/// These flags make each popup handler skip acting on its first call after OnEnable and only
	/// record the value.
	/// </summary>
	bool firstTypeSelectLoad = false;
	bool firstSelectLoad = false;
	
	long selected_user_item_seq;

	int drawIndex = 0;
	List<ItemSlotController> itemSlotList;
	float lastY = 0;

	float panelY = 0;

	void OnEnable() {
		firstTypeSelectLoad = false;
		firstSelectLoad = false;

		list1.selection = Localizer.Translate( "전체" );
		list2.selection = Localizer.Translate( "등급 높은 순" );
		
		
		// Loading is deferred to Update. Start runs before the first Update, so the data managers
		// are assigned by then.
		loadList = true;
	}

	void Start() {
		userDataMgr = MainDataManager.getUserDataManager();
		unitDataMgr = MainDataManager.getUnitDataManager();
		unitDataMgr.addEventHandler( UnitDataManager.EventType.ItemUpgrade, gameObject, UpgradeResult );
	}

	void Update() {
		if( loadList ) {
			loadList = false;
			setItemUpgrade();
		}
	}


	void setItemUpgrade() {
		initUpgradeInfo();
	}
	
	public void initUpgradeInfo() {
		targetItem = unitDataMgr.getSelectedUserItem();
		targetItemInfo.setUserItem( targetItem );    
		selected_user_item_seq = targetItem.USER_ITEM_SEQ;

		setItemList();
	}
	
  void setItemList() {
		userItemList = unitDataMgr.getUserItemList();
		drawItemList();
    
  	srcUserItemDic = new Dictionary<long, UserItem>();
		drawSrcUserItem();
		
    // A blank UserItem resets the stat labels, level, slider and cost.
    UserItem tempItem = new UserItem();
    _setUpgradeItem( tempItem );
	}

	void drawItemList() {
		clearUnits();

		lastY = 0;
		// The panel height is captured here for setClipping once drawing ends.
		panelY = slotGrid.transform.parent.gameObject.GetComponent<UIPanel>().transform.localPosition.y;
		Coroutine c = StartCoroutine( lateDraw( userItemList ) );
  }

	IEnumerator lateDraw( List<UserItem> userItemList ) {
		for( int idx = 0; idx < userItemList.Count; idx++ ) {
			makeItemSlot( userItemList[ idx ], idx );
			// Yields after index 0, 10, 20 and so on to spread instantiation across frames. With
			// 25 items that makes three yields plus the final one before clipping.
			if( idx % 10 == 0 ) {
				yield return 0;
			}
		}
		yield return 0;

		setClipping();

		setEmptyMessage();
	}
	
	void setEmptyMessage() {
		if( itemSlotList.Count == 0 ) {
			emptyLayer.SetActive( true );
		} else {
			emptyLayer.SetActive( false );
		}
	}

	void clearUnits() {
		drawIndex = 0;
		itemSlotList = new List<ItemSlotController>();
		Util.GameExtensions.DestroyChildren( slotGrid );
	}

	void makeItemSlot( UserItem userItem, int idx ) {
		UnitInfo userUnitInfo = MainDataManager.getUnitDataManager().getUnitInfo( userItem.OWNER_UNIT_SEQ );

		// Skips the target item itself and any item whose owner unit resolves to a UnitInfo.
		if( userItem.USER_ITEM_SEQ == targetItem.USER_ITEM_SEQ ) return;

		if( userUnitInfo != null ) {
			return;
		}

		if( cellWidth == 0 ) {
			cellWidth = slotGrid.GetComponent<UIGrid>().cellWidth;
		}
		if( cellHeight == 0 ) {
			cellHeight = slotGrid.GetComponent<UIGrid>().cellHeight;
		}

		// drawIndex counts only placed slots, so skipped items leave no gaps. For example,
		// drawIndex 4 gives column 1, row 1, which is x = cellWidth and y = -cellHeight. lastY
		// records the lowest row.
		float x = ( drawIndex % 3 ) * cellWidth;
		float y = ( drawIndex / 3 ) * cellHeight * -1;

		if( y < lastY ) {
			lastY = y;
		}

	    GameObject itemSlotObject = new GameObject();
	    itemSlotObject.transform.parent = slotGrid.transform;
	    itemSlotObject.transform.localPosition = new Vector3( x, y, -10 );
	    itemSlotObject.transform.localScale = new Vector3( 1, 1, 1 );

			ItemSlotController itemSlotController = itemSlotObject.AddComponent<ItemSlotController>(); 

	    itemSlotObject.name = "UserItemSLot_" + fillZero( drawIndex );
	    ItemSlotController itemUpgarde = itemSlotObject.GetComponent<ItemSlotController>();
	    
      // The slot at drawIndex 0, and the one whose drawIndex equals userItemList.Count - 2, are
      // built regardless of the viewport. Every other slot is culled by position.
      itemUpgarde.setSlot( ItemSlot, userItem, ( drawIndex == 0 || drawIndex == ( userItemList.Count -2 ) ) ? true : false, selectSlot, false );
	    itemSlotList.Add( itemUpgarde );
	    drawIndex++;
	}
	
	void selectSlot( ItemController itemCtrl ) {
		List<UserItem> selectUserItem = getSelectedItems();
		
		// The clicked slot's check state is already stored, so the count includes it. A sixth
		// check gives 6 > 5, which unchecks that slot and shows the alert with the limit filled
		// in.
		if( selectUserItem.Count > upgradeSrcCount ) {
			foreach( ItemSlotController slot in itemSlotList ) {
				if( slot.userItem.USER_ITEM_SEQ == itemCtrl.getUserItem().USER_ITEM_SEQ ) {
					slot.setCheckValue( false );
				}
			}
			
			GameObject.Find( "00_Common" ).GetComponent<MainViewController>().alert( Localizer.Translate( "더 이상 성장에 사용될 아이템을 선택할 수 없습니다.(최대 _MAX_UPGRADE_CNT_)" ).Replace( "_MAX_UPGRADE_CNT_", upgradeSrcCount.ToString() ) );
		} else {
			if( itemCtrl.GetComponent<UICheckbox>().isChecked ) {
				addUserItem( itemCtrl.getUserItem() );
			} else {
				delUserItem( itemCtrl.getUserItem() );
			}

			setUpgradeCost();
		}
	}
	
	public void addUserItem( UserItem userItem ) {
		srcUserItemDic[ userItem.USER_ITEM_SEQ ] = userItem;
		drawSrcUserItem();
	}
	
	public void delUserItem( UserItem userItem ) {
		bool sucess = srcUserItemDic.Remove( userItem.USER_ITEM_SEQ );
		drawSrcUserItem();
	}
	
	public void drawSrcUserItem() {
		// Every sprite is hidden and cleared, then sprite i shows the i-th selected material.
		foreach( UISprite spr in upgradeSrcArray ) {
			spr.gameObject.SetActive( false );
			spr.spriteName = string.Empty;
		}
		
		int i = 0;
		foreach( KeyValuePair<long, UserItem> userData in srcUserItemDic ) {
			upgradeSrcArray[ i ].gameObject.SetActive( true );
			upgradeSrcArray[ i ].spriteName = iconName ( userData.Value.ICON );
			i++;
		}
	}
	
	public string iconName( string icon ) {
		// Pads to four characters: "7" becomes "0007", while "12345" keeps only its last four,
		// "2345".
		string temp = "0000" + icon;
		return temp.Substring( temp.Length - 4 );
	}
	
	void setUpgradeCost() {
		if( srcUserItemDic == null || srcUserItemDic.Count == 0 ) {
			UserItem tempItem = new UserItem();
			_setUpgradeItem( tempItem );
			return;
		}
		
		List<UserItem> srcList = new List<UserItem>();
		foreach( KeyValuePair<long, UserItem> entry in srcUserItemDic ) {
		    srcList.Add( entry.Value );
		}	
    
    // The projected result arrives through the _setUpgradeItem callback, not a return value.
    unitDataMgr.calcUpgradeItem( targetItem, srcList, _setUpgradeItem ); 
	}
	
	void _setUpgradeItem( UserItem userItem ) {
		upgradeStrengthLabel.text = "(+" + userItem.STRENGTH + ")";
		upgradeStaminaLabel.text = "(+" + userItem.STAMINA + ")";
		upgradeIntelligenceLabel.text = "(+" + userItem.INTELLIGENCE + ")";
		upgradeAgilityLabel.text = "(+" + userItem.AGILITY + ")";
    
    upgradeLevelLabel.text = userItem.LEVEL + "";
    // The level group is hidden when the level is 0, which is the case for the blank item.
    upgradeLevelLabel.transform.parent.gameObject.SetActive( userItem.LEVEL > 0 );
    
    // Converts a percentage to the slider's 0..1 range; for example, 40 gives 0.4.
    upgradeLevelSlider.sliderValue = userItem.ITEM_EXP_PERC / 100f;

		_setUpgradeCost( userItem.UPGRADE_COST );
	}

	int last_cost;
	void _setUpgradeCost( int cost ) {
		// Kept so checkUpdateCondition can compare the last computed cost with the player's gold.
		last_cost = cost;

		upgradeGoldLabel.GetComponent<NumberSpinner>().SetValueNow( cost );
	}

	public string fillZero( int rank ) {
		// Two-digit suffix: 3 becomes "03", while 123 is cut to "23".
		string temp = "00" + rank;
		return temp.Substring( temp.Length - 2 );
	}
	
	public List<UserItem> getSelectedItems() {
		List<UserItem> selectUserItemList = new List<UserItem>();
		foreach( ItemSlotController itemSlot in itemSlotList ) {
			if( itemSlot.getCheckValue() ) {
				selectUserItemList.Add( itemSlot.getUserItem() );
			}
		}
		return selectUserItemList;
	}
  
  public void checkUpdateCondition() {
    List<UserItem> srcItems = getSelectedItems();
    
    if( srcItems.Count == 0 ) {
      MainViewController.ToastAlert( Localizer.Translate( "성장 재료 아이템을 선택해주세요." ) );
      return;
    } else if ( last_cost > userDataMgr.getGold() ) {
      MainViewController.ToastAlert( Localizer.Translate( "골드가 부족합니다." ) );
      return;
    }
       
    upgradeItem();
  }
  
  public void upgradeItem() {
    UserItem selectedUserItem = unitDataMgr.getSelectedUserItem();
    
    // The level limit of 30 is checked against the data manager's selected item before any request
    // is sent.
    if( selectedUserItem.LEVEL >= 30 ) {
      MainViewController.ToastAlert( Localizer.Translate( "최대 성장 장비입니다" ) );
      return;
    }
    
		List<UserItem> srcItems = getSelectedItems();
		unitDataMgr.requestUpgradeItem( targetItem.USER_ITEM_SEQ, srcItems );
  }
  
  void UpgradeResult() {
    UserItem changedItem = null;
    List<UserItem> items = unitDataMgr.getUserItemList();
    Dictionary<long, bool> userItemDic = new Dictionary<long, bool>();
    
    // Every listed item except the target is marked as still existing. The target's entry becomes
    // changedItem and refreshes the header.
    foreach( var item in items ) {
      if( item.USER_ITEM_SEQ != selected_user_item_seq ) {
        userItemDic[ item.USER_ITEM_SEQ ] = true;
      } else {
        changedItem = item;
      }
    }

    MainDataManager.getUnitDataManager().updateUserItem( changedItem );
    targetItemInfo.updateInfo( changedItem );

    List<ItemSlotController> delList = new List<ItemSlotController>();
		foreach( ItemSlotController slot in itemSlotList ) {
			slot.setTouch();
      UserItem item = slot.getUserItem();
      
      bool exist = false;
      // A slot whose item no longer appears in the list is destroyed. delList holds the surviving
      // slots and becomes the new list.
      if( !userItemDic.TryGetValue( item.USER_ITEM_SEQ, out exist ) ) {
        Destroy( slot.gameObject );
      } else {
        delList.Add( slot );
      }
		}

		itemSlotList = delList;
    
    setGridPanelTop();
    
  	// After an upgrade the selection is emptied, so setUpgradeCost takes its empty branch and
  	// shows blank values.
  	srcUserItemDic = new Dictionary<long, UserItem>();
    drawSrcUserItem();
    
    setUpgradeCost();
    
		setEmptyMessage();
  }
  
  public void setGridPanelTop() {
		int itemCount = 0;

		foreach( ItemSlotController itemSlot in itemSlotList ) {
			if( itemSlot.gameObject.activeSelf ) {
				itemCount++;
			}
		}

		// Rounds up to whole rows of three; for example, 7 visible slots give (7 + 2) / 3 = 3
		// rows.
		int rows = ( itemCount + 2 ) / 3;
				
		float panelY = slotGrid.transform.parent.transform.localPosition.y;
		Debug.Log( "PANEL Y : " + panelY );
		Debug.Log( "ROWS : " + rows );
				    
		slotGrid.GetComponent<UIGrid>().Reposition();

		// Runs only when the panel is scrolled past (rows - 1) * 200 - 100. With 3 rows that limit
		// is 300, floored at 0. The move waits 0.5 s and then sets the position and clip range
		// together.
		if( panelY > 0 && panelY > ( rows - 1 ) * 200 - 100 ) {
			panelY = ( rows - 1 ) * 200 - 100;
			if( panelY < 0 ) panelY = 0;
			Util.GameExtensions.InvokeDelayed( this, ()=>{
				UIPanel uiPanel = slotGrid.transform.parent.gameObject.GetComponent<UIPanel>();
				slotGrid.transform.parent.transform.localPosition = new Vector3( slotGrid.transform.parent.transform.localPosition.x, panelY, slotGrid.transform.parent.transform.localPosition.z );
				uiPanel.clipRange = new Vector4( uiPanel.clipRange.x, -80.0f - panelY, 1280, 390 );
			}, .5f );
		}
	}

	public void rearrange() {
		slotGrid.GetComponent<UIGrid>().Reposition();
	}
	
	public void OnItemTypeChange( string mSelectedItem ) {
		// Unmatched text maps to 0, which shows every type. Values 1 to 4 are compared with
		// UserItem.TYPE.
		showItemType = mSelectedItem.Equals( Localizer.Translate("물리공격") ) ? 1 : mSelectedItem.Equals( Localizer.Translate( "마법공격" ) ) ? 2 : mSelectedItem.Equals( Localizer.Translate( "물리방어" ) ) ? 3 : mSelectedItem.Equals( Localizer.Translate( "마법방어" ) ) ? 4 : 0;
		if( firstTypeSelectLoad ) {
			setShowItemType();
		}
		firstTypeSelectLoad = true;
	}
	
	void setShowItemType() {
		if( itemSlotList == null ) {
			return;
		}
		
		foreach( ItemSlotController slot in itemSlotList ) {
			if( showItemType == 0 ) {
				slot.gameObject.SetActive( true );
			} else if( showItemType == slot.getUserItem().TYPE ) {
				slot.gameObject.SetActive( true );
			} else {
				slot.gameObject.SetActive( false );
			}
		}

		repositionSlot();
	}

	void repositionSlot() {
		slotGrid.GetComponent<UIGrid>().Reposition();
		setAlways();

		setGridPanelTop();
	}

	void setClipping() {
		// Acts only when the panel's y is above -lastY and the rows reach below -300. In that case
		// the panel moves down 300 and the clip centre moves up 300, so the view shifts while the
		// clip region stays in place.
		if( panelY <= lastY * -1 ) return;
		if( lastY >= -300 ) return;

		UIPanel uiPanel = slotGrid.transform.parent.gameObject.GetComponent<UIPanel>();
		
		uiPanel.transform.localPosition = new Vector3( uiPanel.transform.localPosition.x, uiPanel.transform.localPosition.y - 300, uiPanel.transform.localPosition.z );
		uiPanel.clipRange = new Vector4( uiPanel.clipRange.x, uiPanel.clipRange.y + 300, 0, 0 );
	}
	
	public void OnOrderChange( string mSelectedItem ) {
		// The indexes 0 to 3 match the order of ItemSlotController's name keys. Unmatched text
		// falls back to 0.
		int sortIdx = mSelectedItem.Equals( Localizer.Translate( "등급높은순" ) ) ? 0 : mSelectedItem.Equals( Localizer.Translate( "등급 낮은 순" ) ) ? 1 : mSelectedItem.Equals( Localizer.Translate( "레벨 높은 순" ) ) ? 2 : mSelectedItem.Equals( Localizer.Translate( "레벨 낮은 순" ) ) ? 3 : 0;
		if( firstSelectLoad ) {
			setChangeName( sortIdx );
		}
		firstSelectLoad = true;
	}
	
	void setChangeName( int orderIdx ) {
		if( itemSlotList == null ) {
			return;
		}

		foreach( ItemSlotController slot in itemSlotList ) {
			// Passing false clears drawAlways on every slot, and repositionSlot then calls
			// setAlways to flag only the new first and last slots.
			slot.setName( orderIdx, false );
		}

		repositionSlot();
	}

	ItemSlotController firstSlot;
	ItemSlotController lastSlot;
	/// <summary>
	/// After Reposition, firstSlot is the first active slot in list order with local x of 0.
	/// lastSlot is the active slot with the lowest y, and the earliest one wins a tie. Both are
	/// then always built.
	/// </summary>
	void setAlways() {
		firstSlot = null;
		lastSlot = null;
		foreach( ItemSlotController slot in itemSlotList ) {
			if( !slot.gameObject.activeSelf ) continue;

			Transform t = slot.gameObject.transform;

			if( t.localPosition.x == 0 ) {
				if( firstSlot == null ) {
					firstSlot = slot;
				}
			}

			if( lastSlot == null ) {
				lastSlot = slot;
			}

			if( lastSlot.gameObject.transform.localPosition.y > t.localPosition.y ) {
				lastSlot = slot;
			}
		}

		if( firstSlot != null ) {
			firstSlot.setAlways( true );
		}

		if( lastSlot != null ) {
			lastSlot.setAlways( true );
		}
	}
}
