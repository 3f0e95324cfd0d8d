/*
 * Fills an opponent base-camp card from the user's camp record and the camp definition found by
 * its index. An unbuilt camp gets a translated red prompt and a dark red tint in place of the
 * level description.
 */
using UnityEngine;
using GameCore;

public class OpponentCampInfoController : MonoBehaviour
{
	public UISprite CampThumbnailSprite;

	public UILabel CampLevelLabel;

	public UILabel DescriptionLabel;

	private void Start()
	{
	}

	public void SetUserBaseCamp(A.UserBaseCamp userBaseCamp)
	{
		A.LMB baseCampDetailDB = MainDataManager.GetBaseCampDataMng().GetBaseCampVO(userBaseCamp.BASE_CAMP_IDX);
		this.CampLevelLabel.text = userBaseCamp.LEVEL.ToString();
		this.DescriptionLabel.text = ((!userBaseCamp.IS_BUILD) ? Localizer.Translate("[ff0000]캠프를 설치하세요.[-]") : baseCampDetailDB.B(userBaseCamp.LEVEL));
		this.CampThumbnailSprite.spriteName = "Basecamp_" + baseCampDetailDB.THUMB_SPRITE_NAME;
		// Both branches set the colour, so a tint from an earlier camp never carries over.
		if (!userBaseCamp.IS_BUILD)
		{
			this.CampThumbnailSprite.color = new Color32(128, 0, 0, byte.MaxValue);
		}
		else
		{
			this.CampThumbnailSprite.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, byte.MaxValue);
		}
	}
}
