/*
 * Shows one awaken skill looked up by index, using a sprite name built from the padded index plus
 * name and description labels.
 */
using UnityEngine;

public class VisitAwakenPopupController : MonoBehaviour 
{
    public UISprite AwakenSkillSprite;
    public UILabel AwakenSkillNameLabel;
    public UILabel DescriptionLabel;

    public VisitAwakenPopupController()
	{
	}

    public void setAwakenSkill(int idx)
    {
        A.JMB awakenSkill = MainDataManager.instance.getAwakenSkillByIdx(idx);

        AwakenSkillSprite.spriteName = "Talent_Awaken_" + form(awakenSkill.AWAKEN_SKILL_IDX);
        AwakenSkillNameLabel.text = awakenSkill.EFFECT_NAME;
        DescriptionLabel.text = awakenSkill.DESCRIPTION;
    }

    private string form(int idx)
    {
        // Pads to two digits: index 7 gives "Talent_Awaken_07", while 12 stays "12".
        if (idx < 10)
            return "0" + idx;
        return idx.ToString();
    }
}
