/*
 * Fills a material popup from the job-essence record for the reward value, labels its kind, and
 * passes the same value to the drop-location panel under "ESSENCE".
 */
using UnityEngine;
using GameCore;

public class PopupJobChangeMaterialController : MonoBehaviour
{
	public UILabel NameLabel;

	public UISprite EssenceSprite;

	public UILabel DescLabel;

	public UILabel TypeLabel;

	public DropLocationController DropLocCtrl;

	public void setMaterial(A.RewardInfo reward)
	{
		A.VMB jobEssenceDB = MainDataManager.instance.getJobEssenceDB(reward.REWARD_VALUE);
		this.NameLabel.text = jobEssenceDB.NAME;
		this.EssenceSprite.spriteName = jobEssenceDB.SPRITE_NAME;
		this.DescLabel.text = jobEssenceDB.DESCRIPTION;
		// TYPE 1 gets the equipment-crafting label; any other value gets the job-change label.
		this.TypeLabel.text = ((jobEssenceDB.TYPE != 1) ? Localizer.Translate("전직재료") : Localizer.Translate("장비제작재료"));
		this.DropLocCtrl.setData("ESSENCE", reward.REWARD_VALUE);
	}
}
