/*
 * Manages one grid cell that creates an item prefab when the cell is horizontally within the first
 * camera's viewport, plus a margin, and destroys it when the cell leaves. It does not switch on
 * drawAlways. Nothing renders until setSlot sets renderStart. setSlot also builds four sort keys,
 * and the chosen key becomes the GameObject name. State such as the check flag lives here, so it
 * survives each destroy-and-recreate of the prefab. Clicks on the spawned ItemController come back
 * through selectItem, which forwards them to the handler passed to setSlot.
 */
using UnityEngine;
using System;

public class ItemSlotController : MonoBehaviour {

	public GameObject itemSlot;
	public int drawIndex;
	public UserItem userItem;
	public bool renderStart;
	bool drawAlways = false;

	GameObject drawedSlotObject;

	string[] names;

	ItemController._eventHandler si;
	bool isInventory;

	UserItem compItem;
	public bool isNew;

	ItemController itemCtrl;
	public bool isChecked;

	void Update() {
		if( drawAlways ) {
			makeItem();
			return;
		}
		
		if( renderStart ) {

			// Viewport x runs 0..1 across the screen; the extra 0.1 each side keeps nearby slots
			// built. For example, x = 1.05 keeps the prefab and x = 1.2 destroys it.
			Vector3 viewportPos = Camera.allCameras[ 0 ].WorldToViewportPoint( gameObject.transform.position );
			if( viewportPos.x < -0.1f || viewportPos.x > 1.1f ) {
				delItem();
			} else {
				makeItem();
			}
		}
	}
	
	public void setCompareItem( UserItem compItem ) {
		this.compItem = compItem;
	}

	public void setSlot( GameObject itemSlot, UserItem userItem, bool drawAlways, ItemController._eventHandler si, bool isInventory ) {
		this.drawAlways = drawAlways;
		this.userItem = userItem;
		this.itemSlot = itemSlot;
		this.si = si;

		setNames();
		name = names[ 0 ];
		renderStart = true;

		this.isInventory = isInventory;

		if( "Y".Equals( userItem.IS_NEW ) ) {
			isNew = true;
		} else {
			isNew = false;
		}
		// The new flag is read once and then cleared on the shared UserItem, so a later setSlot
		// for the same item shows no new icon.
		userItem.IS_NEW = "N";
	}
	
	void setNames() {
		// Rank and level are inverted so that ascending name order lists high values first, and
		// 4-digit padding keeps the string order numeric. For example, RANK 3 gives "0007" and
		// LEVEL 25 gives "0975".
		string rankIdx = ( 10 - userItem.RANK ).ToString( "0000" );
		string levelIdx = ( 1000 - userItem.LEVEL ).ToString( "0000" );
		string realRankIdx = ( userItem.RANK ).ToString( "0000" );
		string realLevelIdx = ( userItem.LEVEL ).ToString( "0000" );
		// Subtracting the stat sum from 10000000 puts higher stat totals first among equal rank
		// and level. ITEM_IDX breaks any remaining tie.
		int subStat = 10000000 - ( userItem.STAMINA + userItem.STRENGTH + userItem.AGILITY + userItem.INTELLIGENCE );
		string idx = "_" + subStat.ToString() + "_" + userItem.ITEM_IDX;
		// Index 0 sorts rank high first, 1 rank low first, 2 level high first and 3 level low
		// first.
		names = new string[ 4 ] { "RANK_" + rankIdx + "_" + levelIdx + idx,
									"RANK_" + realRankIdx + "_" + levelIdx + idx,
									"LV_" + levelIdx + "_" + rankIdx + idx,
									"LV_" + realLevelIdx + "_" + rankIdx + idx };
	}

	public void setName( int idx, bool always ) {
		name = names[ idx ];
		drawAlways = always;
	}

	public void setAlways( bool always ) {
		drawAlways = always;
	}

	void delItem() {
		if( itemSlot == null ) return;
		Destroy( drawedSlotObject );
		drawedSlotObject = null;
		itemCtrl = null;
	}
	
	void makeItem() {
		// Update calls this every frame, so it instantiates only when no prefab currently exists.
		if( drawedSlotObject == null ) {
			drawSlot();
		}
	}

	void drawSlot() {
		drawedSlotObject = (GameObject)Instantiate( itemSlot );
		drawedSlotObject.transform.parent = gameObject.transform;
		drawedSlotObject.transform.localPosition = new Vector3( 0f, 0f, -10f );
		drawedSlotObject.transform.localScale = new Vector3( 1f, 1f, 1f );
		drawedSlotObject.name = "Item_" + userItem.USER_ITEM_SEQ;
		
		itemCtrl = drawedSlotObject.GetComponent<ItemController>();
		// The stored compare item, check state and new flag are pushed into each fresh instance,
		// so a recreated slot looks the same as before.
		itemCtrl.setCompareItem( compItem );
		itemCtrl.setUserItem( userItem );
		itemCtrl.setCheckValue( isChecked );
		itemCtrl.setNewIcon( isNew );
		itemCtrl.addEventHandler( selectItem );
		itemCtrl.setInventoryLayer( isInventory );
	}

	public void selectItem( ItemController itemCtrl ) {
		// In inventory mode, clicks are neither recorded nor forwarded.
		if( isInventory ) return;
		
		if( itemCtrl.GetComponent<UICheckbox>() != null ) {
			isChecked = itemCtrl.GetComponent<UICheckbox>().isChecked;
		}
		si( itemCtrl );
	}
	
	public void setTouch() {
	}
	
	public void setSelectObject() {
	}
	
	public void showSelectObject( bool show ) {
	}
	
	public UserItem getUserItem() {
		return userItem;
	}
		
	public void setCheckValue( bool isChecked ) {
		// Storing the flag even without a drawn prefab lets drawSlot apply it later.
		this.isChecked = isChecked;
		if( itemCtrl != null ) {
			itemCtrl.setCheckValue( isChecked );
		}
	}

	public bool getCheckValue() {
		return isChecked;
	}
}
