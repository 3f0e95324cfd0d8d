/*
 * Shows one UserEssence in a small slot: its sprite, optional name, count and a rank bar. It also
 * renames the GameObject to the essence's sort key. Its message handlers pass the stored essence
 * by SendMessage to the objects that RR.B returns for fixed scene paths.
 */
using UnityEngine;

using A;

public class EssenceMiniSlotController : MonoBehaviour {

	public UISprite EssenceSprite;
	public UILabel NameLabel;
	public UILabel CountLabel;
	public UISlider RankSlider;
	
	private UserEssence ess_info;
	
	private int sel_order = 0;

	public void setUserEssence(UserEssence ess) {
		EssenceSprite.spriteName = ess.SPRITE_NAME;
		
		if(NameLabel != null) NameLabel.text = ess.NAME;
	
		CountLabel.text = ess.CNT.ToString();

		// Rank is cast to float before the division, so rank 7 fills the bar and rank 3 gives
		// about 0.43.
		RankSlider.sliderValue = (float) ess.RANK/7f;
		
		ess_info = ess;
		// The name uses the order last given to setName, so filling the slot again keeps its sort
		// position.
		this.gameObject.name = ess_info.GetSortKey(sel_order);
	}

	public UserEssence getUserEssence() {
		return ess_info;
	}
	
	public void setCnt(int cnt) {
		CountLabel.text = cnt.ToString();
	}
	
	void setNames() {}
	
	/// <summary>
	/// This reads ess_info, so setUserEssence must have run first.
	/// </summary>
	public void setName(int i) {
		sel_order = i;
		this.gameObject.name = ess_info.GetSortKey(i);
	}

	/// <summary>
	/// Nothing is sent while no essence is set; the exp handlers below send without this check.
	/// </summary>
	void selectEssence() {
		if(ess_info != null) {
			RR.B ("06_01_Inventory/Left/Info_Material").SendMessage("setUserEssence", ess_info);
		}
	}
	
	void selectEssence2() {
		if(ess_info != null) {
			RR.B ("Camera/06_New_Inventory/02_Main/02_Material/Info_Material").SendMessage("setUserEssence", ess_info);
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

	void addUnitExp2() {
		RR.B ("Camera/04_Team/99_Popup/Popup_Hero/04_LevelUpLayer").SendMessage ("addUnitExp", ess_info);
	}
	
	void addUnitExps2() {
		RR.B ("Camera/04_Team/99_Popup/Popup_Hero/04_LevelUpLayer").SendMessage ("startUnitExp", ess_info);
	}
	
	void endUnitExps2() {
		RR.B ("Camera/04_Team/99_Popup/Popup_Hero/04_LevelUpLayer").SendMessage ("endUnitExp", ess_info);
	}
}
