/*
 * Fills a panel from one essence record: its name, its description, an icon chosen by ICON, and a
 * rank bar.
 */
using UnityEngine;

public class EssenceInfoController : MonoBehaviour {
	public UILabel EssenceNameLabel;
	public UISlider RankSlider;
	public UISprite EssenceIconSprite;
	public UILabel DescriptionLabel;

	public void setEssenceInfo(A.VMB essence){
		EssenceNameLabel.text = essence.NAME;
		// Rank 7 fills the bar; for example, rank 3 gives 3/7 ≈ 0.43.
		RankSlider.sliderValue = essence.RANK/7f;
		EssenceIconSprite.spriteName = "Essence_"+ essence.ICON;
		DescriptionLabel.text = essence.DESCRIPTION;

	}
}
