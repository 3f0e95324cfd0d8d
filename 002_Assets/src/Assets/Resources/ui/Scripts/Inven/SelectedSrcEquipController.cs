/*
 * Shows the icon of one chosen upgrade material, either an item or an accessory. On click, it
 * hands that material's sequence back to the matching inventory popup by SendMessage.
 */
using UnityEngine;

public class SelectedSrcEquipController : MonoBehaviour {


	public UISprite EquipIconSprite;
	long user_item_seq = 0;
	long user_acc_seq = 0;

	public void selectMat(long user_item_seq){
		this.user_item_seq = user_item_seq;
		this.user_acc_seq = 0;
		
		UserItem ui = MainDataManager.instance.getUserItem(user_item_seq);
		EquipIconSprite.spriteName = ui.SPRITE_NAME;
	}
	
	void clickIcon(){
		// selectMat and selectAccMat each set the other sequence to zero. So at most one of these
		// two messages is sent per click.
		if(this.user_item_seq>0){
			GameObject.Find("06_01_Inventory/Right/Popup_SrcEquip").SendMessage("selectSrcItem",this.user_item_seq);
		}
		if(this.user_acc_seq>0){
			GameObject.Find("06_01_Inventory/Right/Popup_SrcAcc").SendMessage("selectSrcAcc",this.user_acc_seq);
		}
	}


	public void selectAccMat(long user_acc_seq){
		this.user_item_seq=0;
		this.user_acc_seq=user_acc_seq;
		
		A.UserAccessory ua = MainDataManager.instance.getUserAccessoryBySeq(user_acc_seq);
		EquipIconSprite.spriteName = ua.SPRITE_NAME;
	}
}
