/*
 * Shows one owned essence in the inventory's left info panel: name, sprite, count, type text, rank
 * bar and drop locations, or an empty layer when USER_SEQ is 0. The shown essence is kept in
 * ess_info for the sell popup, for getUserEssence callers and for checkGrowMaterialSize. That
 * method asks the linked list controllers to reselect once the count reaches 0.
 */
using UnityEngine;
using A;

public class InvenEssenceInfoController : MonoBehaviour {

	public UILabel NameLabel;
	public UISprite EssenceSprite;
	public UILabel CountLabel;
	public UILabel TypeLabel;
	
	public DropLocationController DropLocController;
	public DropLocationController DropLocController2;

	public GameObject EmptyLayer;
	public GameObject ItemLayer;
	public GameObject UseBtnLayer;
	public GameObject LevelUpHeroLayer;
	
	public UISlider RankSlider;

	public GameObject EssenceSellPopupLayer;

	public InvenEssenceListController ListController;
	public NewInvenEssenceListController NewListController;

	UserEssence ess_info;

	public void setUserEssence(UserEssence ess) {
		ess_info = ess;

		if (ess.USER_SEQ == 0) {
			EmptyLayer.SetActive (true);
			ItemLayer.SetActive (false);
		} else {
			MainDataManager.instance.getJobEssenceDB(ess.ESSENCE_IDX);

			EmptyLayer.SetActive (false);
			ItemLayer.SetActive (true);
			
			NameLabel.text = ess.ESSENCE.NAME;
			EssenceSprite.spriteName = ess.ESSENCE.SPRITE_NAME;
			CountLabel.text = MR.B("보유") + " : " + ess.CNT;
			TypeLabel.text = ess.ESSENCE.C;

			if (RankSlider != null) {
				// Rank is scaled over 7, so rank 7 fills the bar and rank 3 gives about 0.43.
				RankSlider.sliderValue = ((float)ess.ESSENCE.RANK)/7.0f;
			}

			// Type 3 essences use the second drop-location controller; one of the two is active
			// and the other is hidden.
			if (ess.ESSENCE.TYPE == 3) {
				DropLocController2.gameObject.SetActive(true);
				DropLocController.gameObject.SetActive(false);
				DropLocController2.setData ("ESSENCE", ess.ESSENCE_IDX);
			} else {
				DropLocController.gameObject.SetActive(true);
				DropLocController2.gameObject.SetActive(false);
				DropLocController.setData ("ESSENCE", ess.ESSENCE_IDX);
			}
		}
	}

	void sellEssence() {
		EssenceSellPopupLayer.SetActive (true);
		EssenceSellPopupLayer.SendMessage ("setUserEssence", ess_info);
	}

	public UserEssence getUserEssence() {
		return ess_info;
	}

	public void showLevelUpHeroes() {
		LevelUpHeroLayer.SetActive (true);
	}

	public void checkGrowMaterialSize() {
		// Either list controller may be unassigned, so each is checked for null before setFirst.
		if(ess_info.CNT==0) {
			if(ListController != null) ListController.setFirst();
			if(NewListController != null) NewListController.setFirst();
		}
	}
}
