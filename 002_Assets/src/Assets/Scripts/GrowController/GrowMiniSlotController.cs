/*
 * Shows one UserEssence like the essence slot, with a SelectedLayer that setChecked shows or
 * hides. selectGrow and checkGrow report the essence's ESSENCE_IDX upward by SendMessage to
 * ancestors at fixed depths. The slot therefore depends on its place in the hierarchy, and the
 * sort key it takes as its name orders it among its siblings.
 */
using UnityEngine;

using A;

public class GrowMiniSlotController : MonoBehaviour {

	public UISprite EssenceSprite;
	public UILabel NameLabel;
	public UILabel CountLabel;
	public UISlider RankSlider;
	
	public GameObject SelectedLayer;
	
	private UserEssence ess_info;
	
	private int sel_order = 0;
	
	public void setUserEssence(UserEssence ess) {
		EssenceSprite.spriteName = ess.SPRITE_NAME;
		
		if(NameLabel != null) NameLabel.text = ess.NAME;
		
		CountLabel.text = ess.CNT.ToString();

		RankSlider.sliderValue = (float) ess.RANK/7f;

		ess_info = ess;
		this.gameObject.name = ess_info.GetSortKey(sel_order);
	}

	public void selectGrow() {
		// The receiver is four parents up, so the slot must sit at least that deep or the parent
		// chain reaches null.
		this.gameObject.transform.parent.parent.parent.parent.SendMessage("selectGrow", ess_info.ESSENCE_IDX);
	}

	public void checkGrow() {
		// This goes only two parents up, so checkGrow reaches a different ancestor than
		// selectGrow.
		this.gameObject.transform.parent.parent.SendMessage("checkGrow", ess_info.ESSENCE_IDX);
	}

	public void setChecked(bool check) {
		// This only toggles the highlight; the sender keeps track of which index is selected.
		SelectedLayer.SetActive(check);
	}
	
	public void setCnt(int cnt) {
		CountLabel.text = cnt.ToString();
	}
	
	void setNames() {}
	
	public void setName(int i) {
		sel_order = i;
		// This reads ess_info, so setUserEssence must have run first.
		this.gameObject.name = ess_info.GetSortKey(i);
	}
	
	void selectEssence() {
		if(ess_info != null) {
			RR.B ("06_01_Inventory/Left/Info_Material").SendMessage("setUserEssence", ess_info);
		}
	}
	
	void addUnitExp() {
		RR.B ("Camera/04_Team/99_Popup/Popup_Hero/04_LevelUpLayer").SendMessage ("addUnitExp", ess_info);
	}
	
	void addUnitExps() {
		RR.B ("Camera/04_Team/99_Popup/Popup_Hero/04_LevelUpLayer").SendMessage ("startUnitExp", ess_info);
		Debug.Log ("addExp ");
	}
	
	void endUnitExps() {
		RR.B ("Camera/04_Team/99_Popup/Popup_Hero/04_LevelUpLayer").SendMessage ("endUnitExp", ess_info);
		Debug.Log ("endExp ");
	}

}
