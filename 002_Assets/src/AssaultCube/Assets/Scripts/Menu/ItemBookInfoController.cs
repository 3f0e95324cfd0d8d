/*
 * Drives one entry in the item book for an item, an accessory or an essence. The matching set
 * method stores the entry, shows its image, and turns on one star per rank point. Item and
 * accessory images start faded, and setMine brings them to full opacity. The detail controllers
 * are injected first; showDetail then hands the stored item and/or accessory to that controller,
 * and showDetailEssenceInfo hands the stored essence to the essence controller.
 */
using UnityEngine;
using A;
public class ItemBookInfoController : MonoBehaviour {
	public GameObject[] rankStars;
	public UISlider RankSlider;
	public UISprite itemImgSprite;
	public GameObject NewIconLayer;
	private Item item;
	private ItemDetailInfoController itemInfoController;
	private EssenceInfoController essInfoController;
	private BMB acc;
	private VMB ess;
	
	void showDetail() {
		if (item != null) {
			itemInfoController.setItemInfo(item);
		}
		if (acc != null) {
			itemInfoController.setAccessoryInfo(acc);
		}
		// If the entry has a checkbox it is marked checked when the detail is shown.
		if (gameObject.GetComponent<UICheckbox>() != null) gameObject.GetComponent<UICheckbox>().isChecked = true;
	}

	public void setItemInfo(Item item) {
		this.item = item;
		setImg(item);
		// The loop reads six stars, so rankStars needs at least six entries; rank 3 shows stars 0
		// to 2 and hides 3 to 5.
		for (int i=0;i<6;i++) {
			rankStars[i].SetActive(i<item.RANK);
		}
		// Rank is divided by 7 here, so rank 7 fills the slider.
		if (RankSlider != null) RankSlider.sliderValue = item.RANK/7.0f;
	}

	public void setItemInfoController(ItemDetailInfoController itemInfoController) {
		this.itemInfoController = itemInfoController;
	}
	public void setAccInfoController(AccDetailInfoController accInfoController) {
		// The accessory controller is stored in the same field as the item controller, so
		// whichever setter ran last is the one showDetail uses.
		this.itemInfoController = accInfoController;
	}
	public void setEssenceInfoController(EssenceInfoController essInfoController) {
		this.essInfoController = essInfoController;
	}
	public void setAccessoryInfo(BMB acc) {
		this.acc = acc;
		setAccImg(acc);
		for (int i=0;i<6;i++) {
			rankStars[i].SetActive(i<acc.GRADE);
		}
		if (RankSlider != null) RankSlider.sliderValue = acc.GRADE/7.0f;
	}
	
	public void setEssenceInfo(VMB ess) {
		this.ess = ess;
		setEssenceImg(ess);
		for (int i=0;i<6;i++) {
			rankStars[i].SetActive(i<ess.RANK);
		}
	}
	
	public void setImg (Item item) {
		itemImgSprite.spriteName = item.B;
		// Images start faded until setMine raises alpha to 1.
		itemImgSprite.alpha = 0.3137255f;
	}
	
	public void setAccImg (BMB acc) {
		itemImgSprite.spriteName= acc.D;
		itemImgSprite.alpha = 0.3137255f;
	}
	
	public void setEssenceImg (VMB ess) {
		// Unlike the other image setters this leaves alpha unchanged.
		itemImgSprite.spriteName= ess.B;
	}

	//이미 몇개를 가진 아이템이라 이미지 원본으로 출력
	public void setMine() {
		itemImgSprite.alpha = 1f;
	}

	public void setNew(bool isNew) {
	}

	public void showDetailEssenceInfo() {
		essInfoController.setEssenceInfo(ess);
	}

}
