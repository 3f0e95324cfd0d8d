using UnityEngine;
using MAT.Shared.Struct;
using MAT.Client.Data.Talent;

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
        JM awakenSkill = MainDataManager.instance.getAwakenSkillByIdx(idx);

        AwakenSkillSprite.spriteName = "Talent_Awaken_" + form(awakenSkill.AWAKEN_SKILL_IDX);
        AwakenSkillNameLabel.text = awakenSkill.EFFECT_NAME;
        DescriptionLabel.text = awakenSkill.DESCRIPTION;
    }

    private string form(int idx)
    {
        if (idx < 10)
            return "0" + idx;
        return idx.ToString();
    }
}
