/*
 * Fills one recipe list cell from an Item. The icon is always set; the rank bar and the name are
 * set only when those widgets are assigned.
 */
using UnityEngine;

// 장비 레시피 목록의 한 칸 : 장비의 아이콘, 등급, 이름
public class EquipRecipeMiniInfoController : MonoBehaviour {
	public UISprite EquipIconSprite;
	public UISlider RankSlider;
	public UILabel NameLabel;

	private Item item;
	private GameObject parentObject;

	public void setItem(Item item) {
		this.item = item;
		EquipIconSprite.spriteName = item.SPRITE_NAME;
		if (RankSlider != null) {
			// Divides by 7, so rank 7 fills the bar and rank 3 gives about 0.43.
			RankSlider.sliderValue = item.RANK / 7f;
		}
		if (NameLabel != null) {
			NameLabel.text = item.NAME;
		}
	}

	public void setParentObject(GameObject parentObject) {
		this.parentObject = parentObject;
	}
}
