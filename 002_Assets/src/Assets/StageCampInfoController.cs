/*
 * Shows a base camp's translated description and copies a thumbnail sprite name from the camp's
 * scene object. The camp is looked up by index through UserBaseCamp.
 */
using UnityEngine;
using A;
using GameCore;

public class StageCampInfoController : MonoBehaviour {

    public UISprite CampThumbnailSprite;
	public UILabel CampLevelLabel;

	public UILabel DescriptionLabel;

	void Start () {
	}

	void OnEnable () {
	}

	public void setStageCampInfo(int baseCampIndex) {
		UserBaseCamp baseCampInfo = UserBaseCamp.getBaseCampInfo(baseCampIndex);

		GameObject baseCampObj = baseCampInfo.getObject();

		DescriptionLabel.text = Localizer.Translate(baseCampInfo.getDescription());

        // "Thumb" is checked after "ProgressBar/Background", so it wins when both exist. If
        // neither exists, the thumbnail keeps its previous sprite.
        if (RR.B(baseCampObj, "ProgressBar/Background") != null)
        {
            CampThumbnailSprite.spriteName = RR.B(baseCampObj, "ProgressBar/Background").GetComponent<UISprite>().spriteName;
        }

        if (RR.B(baseCampObj, "Thumb") != null)
        {
            CampThumbnailSprite.spriteName = RR.B(baseCampObj, "Thumb").GetComponent<UISprite>().spriteName;
        }

    }
}
