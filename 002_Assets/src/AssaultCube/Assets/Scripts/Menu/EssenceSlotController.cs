/*
 * Fills one essence slot from a user essence by looking up its definition, then shows the icon,
 * name, owned count and rank.
 */
using UnityEngine;
using A;
public class EssenceSlotController : MonoBehaviour {
	public UISprite EssenceSprite;
	public UILabel EssenceNameLabel;
	public UILabel EssenceCntLabel;
	public UISlider RankSlider;
	public void setUserEssence(UserEssence ue) {
		VMB essence = MainDataManager.GetStageManager().ghi(ue.ESSENCE_IDX);
		EssenceSprite.spriteName = "Essence_"+essence.ICON;
		EssenceNameLabel.text = essence.NAME;
		EssenceCntLabel.text = "("+ue.CNT.ToString()+")";
		// Rank is divided by 8, so a rank of 4 fills the slider halfway.
		RankSlider.sliderValue = essence.RANK/8f;
	}
}
