using UnityEngine;

public class StageCampInfoController : MonoBehaviour {

    public UISprite CampThumbnailSprite;
	public UILabel CampLevelLabel;

	public UILabel DescriptionLabel;

	void Start () {
	}

	void OnEnable () {
	}

	public void setStageCampInfo(int baseCampIndex) {
		BaseCampInfo baseCampInfo = BaseCampInfo.getBaseCampInfo(baseCampIndex);

		GameObject baseCampObj = baseCampInfo.getObject();

		DescriptionLabel.text = Localization.Get(baseCampInfo.getDescription());

        if (Utility.getChild(baseCampObj, "ProgressBar/Background") != null)
        {
            CampThumbnailSprite.spriteName = Utility.getChild(baseCampObj, "ProgressBar/Background").GetComponent<UISprite>().spriteName;
        }

        if (Utility.getChild(baseCampObj, "Thumb") != null)
        {
            CampThumbnailSprite.spriteName = Utility.getChild(baseCampObj, "Thumb").GetComponent<UISprite>().spriteName;
        }

    }
}
